namespace Gartatec.Print
{
    /// <summary>
    /// Kinds of report option, each with its own input on the options screen.
    /// </summary>
    public enum PrintOptionType
    {
        Bool,
        Switch,
        DropList,
        EditText,
        LongEditText,
        Label,
        Image,
        Signature,
        SignatureX,
        PermanentSignature
    }
}
