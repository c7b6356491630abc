// The resource ids the floor-condition dialog reads under Helper.Resource.
namespace Gartatec.Fep.App
{
    public static class Helper
    {
        public static class Resource
        {
            public const int Span_ApplyCondition = Gartatec.Resource.String.apply_condition;
            public const int String_confirm = Gartatec.Resource.String.confirm;
            public const int String_cancel = Gartatec.Resource.String.cancel;
        }
    }
}
