/*
 * Keeps one value of type T in a ViewModel so that it survives configuration changes.
 * CreateViewModel returns the instance scoped to the given owner and builds it through the nested
 * factory on the first request.
 */
using AndroidX.Lifecycle;
using Java.Lang;

namespace Gartatec.Droid.Dialogs
{
    public class DataContextViewModel<T> : ViewModel
    {
        public static DataContextViewModel<T> CreateViewModel(IViewModelStoreOwner owner)
        {
            DataContextViewModelFactory factory = new DataContextViewModelFactory();
            ViewModelProvider provider = new ViewModelProvider(owner, factory);

            return provider.Get(Class.FromType(typeof(DataContextViewModel<T>))) as DataContextViewModel<T>;
        }

        public T DataContext { get; set; }

        /// <summary>
        /// Ignores the requested class and builds an empty DataContextViewModel&lt;T&gt;, whose
        /// DataContext starts at default(T).
        /// </summary>
        class DataContextViewModelFactory : Java.Lang.Object, ViewModelProvider.IFactory
        {
            public Java.Lang.Object Create(Class p0)
            {
                return new DataContextViewModel<T>();
            }
        }
    }
}
