/*
 * Keeps one shared delete operation per shape interface in a static table built once at type
 * initialization. GetOperation first tries the shape's runtime type as an exact key. It then falls
 * back to a key interface that the type implements, and gives null when none matches.
 */
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Gartatec.Fep.Models
{
    class ShapeOperationFactory
    {
        private static readonly Dictionary<Type, IShapeOperation> _shapeOperations = Create();

        private static Dictionary<Type, IShapeOperation> Create()
        {
            var operations = new Dictionary<Type, IShapeOperation>();
            operations.Add(typeof(IRoom), new RoomOperation());
            operations.Add(typeof(IStairway), new StairwayOperation());
            operations.Add(typeof(IElevation), new ElevationOperation());
            operations.Add(typeof(IHandwriting), new HandWritingOperation());
            operations.Add(typeof(IDimensioning), new DimensionOperation());
            operations.Add(typeof(INote), new NoteOperation());
            operations.Add(typeof(IDrawImage), new DrawImageOperation());
            operations.Add(typeof(IWallUnit), new OpeningOperation());
            return operations;
        }

        public static IShapeOperation GetOperation(IShape shape)
        {
            var type = shape.GetType();
            IShapeOperation shapeOperation;
            _shapeOperations.TryGetValue(type, out shapeOperation);
            if (shapeOperation == null)
            {
                // Matching goes by interface name through GetInterface; if a type implements two
                // keyed interfaces, the one returned depends on the order the keys are enumerated.
                var keyType = _shapeOperations.Keys.FirstOrDefault(t => type.GetInterface(t.Name) != null);
                if (null != keyType)
                {
                    shapeOperation = _shapeOperations[keyType];
                }
            }

            return shapeOperation;
        }
    }
}
