using Gartatec.Xmlable;
using Gartatec.Fep.Model;

namespace Gartatec.Fep.FepModel {
    /// <summary>
    /// Elevation's profile: a copy of the elevation without its deck.
    /// </summary>
    [Xmlable( "FepElevationProfile", IsUnique = true )]
    public class FepElevationProfile : FepShapeProfile {
        private FepElevationProfile() {
        }
        /// <summary>
        /// The base clone constructor is not used. The copy comes from CloneWithoutDeck, and the
        /// name from the elevation's own label, not a parent's.
        /// </summary>
        public FepElevationProfile( IElevation ele ) {
            IElevation cloned = ele.CloneWithoutDeck();
            this.ProfileShape = cloned;
            // just for convenience: fill the profileName
            this.Name = cloned.Label;
        }

        public IElevation Elevation {
            get { return this.ProfileShape as IElevation; }
        }
    }
}
