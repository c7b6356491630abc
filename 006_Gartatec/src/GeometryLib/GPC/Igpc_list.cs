/*
 * Read-only indexed list that exposes Count, used inside GPC.
 */
namespace Gartatec.GeometryLib.GPC
{
	internal interface Igpc_list<T>
	{
		int Count { get; }
		T this[int index] { get; }
	}
}
