/*
 * Base for model checks: each subclass detects one kind of fault in a model and can repair it. A
 * static registry holds fixer types, and Examine instantiates each against a model and keeps the
 * faulty ones. DetectFault runs at most once per instance, on the first read of IsFaulty, Title or
 * Description, and fills the title and description as it runs.
 */
namespace Gartatec.Fep.Model
{
    using Gartatec.GeometryLib;
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    public abstract class ModelFixer
    {
        private IModel _model;
        /// <summary>
        /// Null until DetectFault has run, which is also when _title and _desc get filled.
        /// </summary>
        private bool? _isfaulty;
        private string _title;
        private string _desc;
        /// <summary>
        /// Null until FixImpl has run, then its result.
        /// </summary>
        private bool? _isFixed;
        private static List<Type> _types;
        private static IList<Type> _readonlyTypes;
        protected abstract bool FixImpl();
        protected abstract bool DetectFault(ref string title, ref string desc);
        public abstract IEnumerable<IShape> Shapes
        {
            get;
        }
        public ModelFixer(IModel model)
        {
            this._model = model;
        }
        public IModel Model
        {
            get
            {
                return this._model;
            }
        }
        public bool IsFaulty
        {
            get
            {
                if (!this._isfaulty.HasValue)
                {
                    this._isfaulty = new bool?(this.DetectFault(ref this._title, ref this._desc));
                }
                // A detected fault with a null or empty title is not reported as faulty.
                return this._isfaulty.Value && !string.IsNullOrEmpty(this._title);
            }
        }
        public string Title
        {
            get
            {
                if (!this._isfaulty.HasValue)
                {
                    this._isfaulty = new bool?(this.DetectFault(ref this._title, ref this._desc));
                }
                return this._title;
            }
        }
        public string Description
        {
            get
            {
                if (!this._isfaulty.HasValue)
                {
                    this._isfaulty = new bool?(this.DetectFault(ref this._title, ref this._desc));
                }
                return this._desc;
            }
        }
        public virtual bool CanBeAutoFixed
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Returns false when auto-fixing is off, and the cached result once FixImpl has run.
        /// Without a fault it returns true without calling FixImpl, so FixImpl runs at most once
        /// per instance.
        /// </summary>
        public bool Fix()
        {
            if (!this.CanBeAutoFixed)
            {
                return false;
            }
            if (this._isFixed.HasValue)
            {
                return this._isFixed.Value;
            }
            if (!this.IsFaulty)
            {
                return true;
            }
            this._isFixed = new bool?(this.FixImpl());
            return this._isFixed.Value;
        }
        public bool IsFixed
        {
            get
            {
                // True when there is no fault or FixImpl returned true.
                return !this.IsFaulty || (this._isFixed.HasValue && true == this._isFixed.Value);
            }
        }
        static ModelFixer()
        {
            ModelFixer._types = new List<Type>();
            // FixerTypes exposes this view over the same list, so later registrations show through
            // it.
            ModelFixer._readonlyTypes = new ListConverter<Type, Type>(ModelFixer._types, true);
        }
        public static IList<Type> FixerTypes
        {
            get
            {
                return ModelFixer._readonlyTypes;
            }
        }
        /// <summary>
        /// An ind of -1 appends; any other value must lie between 0 and Count and is checked before
        /// the type. The type must be a non-abstract ModelFixer subclass with a public constructor
        /// taking IModel, since Examine constructs it that way. A type can be registered only once.
        /// </summary>
        public static bool Register(Type type, int ind = -1)
        {
            if (ind == -1)
            {
                ind = ModelFixer._types.Count;
            }
            if (ind < 0 || ind > ModelFixer._types.Count)
            {
                return false;
            }
            if (null == type || !type.IsSubclassOf(typeof(ModelFixer)) || type.IsAbstract || null == type.GetConstructor(new Type[]
            {
                typeof(IModel)
            }))
            {
                return false;
            }
            if (ModelFixer._types.Contains(type))
            {
                return false;
            }
            ModelFixer._types.Insert(ind, type);
            return true;
        }
        public static bool Unregister(Type type)
        {
            return ModelFixer._types.Remove(type);
        }
        /// <summary>
        /// Creates a fresh fixer of each registered type for the model, in registration order, and
        /// returns those reporting a fault. A null model gives an empty list.
        /// </summary>
        public static IList<ModelFixer> Examine(IModel model)
        {
            List<ModelFixer> tasks = new List<ModelFixer>();
            if (null == model)
            {
                return tasks;
            }
            foreach (Type type in ModelFixer._types)
            {
                ModelFixer instance = Activator.CreateInstance(type, new object[]
                {
                    model
                }) as ModelFixer;
                if (null == instance)
                {
                    continue;
                }
                if (instance.IsFaulty)
                {
                    tasks.Add(instance);
                }
            }
            return tasks;
        }
    }
}
