/*
 * Kinds of product estimate, implicitly numbered from zero in declaration order.
 */
namespace Gartatec.Production {
	public enum ProductEstimateType {
		Sheet,
		Hardwood,
		Tile,
		Linear,
		Other
	}
}
