/*
 * Gets a view model of type T from the owner's ViewModelProvider, with or without a factory; the
 * provider returns the instance already stored for that class or creates one. The as cast yields
 * null if the result is not a T.
 */
using AndroidX.Lifecycle;
using Java.Lang;

namespace Gartatec.Droid.Lifecycle {
    public static class ViewModelStoreOwnerExtension {
        public static T CreateViewModel<T>(this AndroidX.Lifecycle.IViewModelStoreOwner owner) where T : AndroidX.Lifecycle.ViewModel {
            return new AndroidX.Lifecycle.ViewModelProvider(owner).Get(Class.FromType(typeof(T))) as T;
        }

        public static T CreateViewModel<T>(this AndroidX.Lifecycle.IViewModelStoreOwner owner, ViewModelProvider.IFactory factory) where T : AndroidX.Lifecycle.ViewModel {
            return new AndroidX.Lifecycle.ViewModelProvider(owner, factory).Get(Class.FromType(typeof(T))) as T;
        }
    }
}
