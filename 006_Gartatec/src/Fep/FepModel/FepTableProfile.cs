/*
 * Keeps a table as a profile. The table is passed to the base constructor, and Table reads it back
 * as ITable, yielding null if the stored shape is some other type.
 */
using Gartatec.Xmlable;
using Gartatec.Fep.Model;
using Gartatec.Fep.Model.Shapes;

namespace Gartatec.Fep.FepModel {
    /// <summary>
    /// Table profile
    /// </summary>
    [Xmlable( "FepTableProfile", IsUnique = true )]
    public class FepTableProfile : FepShapeProfile {
        private FepTableProfile() { }
        public FepTableProfile( Model.ITable tbl )
            : base( tbl ) {
        }

        public Model.ITable Table {
            get {
                return this.ProfileShape as Model.ITable;
            }
        }
    }
}
