// Stand-in for the Android host: AndroidX ViewModel, its store and provider. An activity or fragment keeps
// its view models in its ViewModelStore until it is destroyed.
using System;
using System.Collections.Generic;
using System.Reflection;
using Android.App;

namespace AndroidX.Lifecycle
{
    public abstract class ViewModel : Java.Lang.Object
    {
        protected virtual void OnCleared() { }

        internal void Clear() => OnCleared();
    }

    public class AndroidViewModel : ViewModel
    {
        public AndroidViewModel(Application application) { Application = application; }

        public Application Application { get; }
    }

    public class ViewModelStore : Java.Lang.Object
    {
        private readonly Dictionary<string, ViewModel> map = new Dictionary<string, ViewModel>();

        internal ViewModel Get(string key) => map.TryGetValue(key, out var vm) ? vm : null;

        internal void Put(string key, ViewModel vm)
        {
            if (map.TryGetValue(key, out var old) && old != vm) old.Clear();
            map[key] = vm;
        }

        public void Clear()
        {
            foreach (var vm in map.Values) vm.Clear();
            map.Clear();
        }
    }

    public interface IViewModelStoreOwner
    {
        ViewModelStore ViewModelStore { get; }
    }

    public interface IHasDefaultViewModelProviderFactory
    {
        ViewModelProvider.IFactory DefaultViewModelProviderFactory { get; }
    }

    public class ViewModelProvider : Java.Lang.Object
    {
        private const string DefaultKey = "androidx.lifecycle.ViewModelProvider.DefaultKey";
        private readonly ViewModelStore store;
        private readonly IFactory factory;

        public ViewModelProvider(IViewModelStoreOwner owner)
            : this(owner.ViewModelStore, (owner as IHasDefaultViewModelProviderFactory)?.DefaultViewModelProviderFactory ?? NewInstanceFactory.Instance) { }

        public ViewModelProvider(IViewModelStoreOwner owner, IFactory factory) : this(owner.ViewModelStore, factory) { }

        public ViewModelProvider(ViewModelStore store, IFactory factory) { this.store = store; this.factory = factory; }

        public ViewModel Get(Java.Lang.Class modelClass) => Get(DefaultKey + ":" + modelClass.Name, modelClass);

        public ViewModel Get(string key, Java.Lang.Class modelClass)
        {
            var vm = store.Get(key);
            if (vm != null && modelClass.Type.IsInstanceOfType(vm)) return vm;
            vm = (ViewModel)factory.Create(modelClass);
            store.Put(key, vm);
            return vm;
        }

        public interface IFactory
        {
            Java.Lang.Object Create(Java.Lang.Class modelClass);
        }

        public class NewInstanceFactory : Java.Lang.Object, IFactory
        {
            internal static readonly NewInstanceFactory Instance = new NewInstanceFactory();

            public virtual Java.Lang.Object Create(Java.Lang.Class modelClass)
            {
                var ctor = modelClass.Type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null)
                    ?? throw new Java.Lang.RuntimeException("Cannot create an instance of " + modelClass.Name);
                return (Java.Lang.Object)ctor.Invoke(null);
            }
        }

        public class AndroidViewModelFactory : NewInstanceFactory
        {
            private readonly Application application;

            public AndroidViewModelFactory(Application application) { this.application = application; }

            public override Java.Lang.Object Create(Java.Lang.Class modelClass)
            {
                if (typeof(AndroidViewModel).IsAssignableFrom(modelClass.Type))
                {
                    // An AndroidViewModel subclass with no public constructor taking one
                    // Application falls back here to the base class's no-argument constructor,
                    // unlike AndroidX, which throws a RuntimeException in that case.
                    var ctor = modelClass.Type.GetConstructor(new[] { typeof(Application) });
                    if (ctor != null) return (Java.Lang.Object)ctor.Invoke(new object[] { application });
                }
                return base.Create(modelClass);
            }
        }
    }
}
