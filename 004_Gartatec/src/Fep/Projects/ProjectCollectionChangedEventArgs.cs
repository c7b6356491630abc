using System;

namespace Gartatec.Fep.Projects
{
    /// <summary>
    /// Diagram Collection Changed Event Argument
    /// </summary>
    public class ProjectCollectionChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Inserted Index
        /// </summary>
        public int Index
        {
            get;
            set;
        }

        /// <summary>
        /// Diagram File information
        /// </summary>
        public ProjectInfo Project
        {
            get;
            set;
        }

        /// <summary>
        /// Stores the list index affected by the event and the project at that index.
        /// </summary>
        public ProjectCollectionChangedEventArgs(int index, ProjectInfo project)
        {
            Index = index;
            Project = project;
        }
    }
}
