/*
 * Pairs a pass-or-fail flag with a message explaining the failure.
 */
namespace Gartatec.Fep.Tools
{
    public class ValidateResult
    {
        public bool IsValid { get; set; }

        public string Message { get; set; }

        public ValidateResult()
        {
        }
    }
}
