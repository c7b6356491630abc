using System.Collections.Generic;

namespace Gartatec.Revertible
{
    /// <summary>
    /// A recorded change: Redo applies it again, Undo takes it back.
    /// </summary>
    public class Change
    {
        public Change(OperationInvoker redo, OperationInvoker undo)
        {
            Redo = redo;
            Undo = undo;
        }

        public OperationInvoker Redo { get; private set; }
        public OperationInvoker Undo { get; private set; }

        /// <summary>
        /// Takes the changes back, last first.
        /// </summary>
        public static void UndoChanges(IList<Change> changes)
        {
            for (int i = changes.Count - 1; i >= 0; i--)
            {
                if (changes[i].Undo != null)
                    changes[i].Undo();
            }
        }

        /// <summary>
        /// Applies the changes again, first first.
        /// </summary>
        public static void RedoChanges(IList<Change> changes)
        {
            for (int i = 0; i < changes.Count; i++)
            {
                if (changes[i].Redo != null)
                    changes[i].Redo();
            }
        }
    }
}
