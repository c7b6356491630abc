// Stand-in for the Android host: ContextThemeWrapper, a context with a theme (activities are ones).
namespace Android.Views
{
    public class ContextThemeWrapper : Android.Content.ContextWrapper
    {
        public ContextThemeWrapper() { }

        public ContextThemeWrapper(Android.Content.Context baseContext, int themeResId) : base(baseContext) { ThemeResId = themeResId; }

        public int ThemeResId { get; private set; }

        public override void SetTheme(int resid) => ThemeResId = resid;
    }
}
