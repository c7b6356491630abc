/*
 * Subclass of SnapToCornerRule that adds no members of its own.
 */
namespace Gartatec.Fep.Alignments
{
    public class MidPointRule : SnapToCornerRule
    {
        public MidPointRule()
        {
        }
    }
}
