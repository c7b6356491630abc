using System;
using System.Collections.Generic;
using Gartatec.GeometryLib;
using Gartatec.Xmlable;
using Gartatec.Revertible;

namespace Gartatec.Fep.Model
{
	using ShapeEventHandlerEx = System.EventHandler;

	/// <summary>
	/// Interface of model. A model can be a floor or a customer's site.
	/// It includes layers, undo and redo operations, shape's change events, shape's phases and so on.
	/// </summary>
	public interface IModel : IPhotoShape, IRevertibleArea, IXmlZipable, INotifyDeserialized
	{
		/// <summary>
		/// Read-only state. Unlike Modified, this contract gives no way to set or clear it.
		/// </summary>
		bool IsDamaged { get; }
		/// <summary>
		/// Returns an IDisposable, and the lock lasts until that object is disposed. Hold it in a
		/// using block so Dispose still runs when the change made inside throws.
		/// </summary>
		IDisposable ModifyLock();

		/// <summary>
		/// Gets or sets the value that means whether this model has been changed or not.
		///Once you use any method of <see cref="ILayer"/> or <see cref="IShape"/> to change the model that contrains this object,
		/// the <code>Modified</code> will be turned to <code>true</code>
		/// </summary>
		bool Modified { get; set; }

		/// <summary>
		/// Gets all model layers of current model.
		/// </summary>
		/// <example>
		/// // layers is a list includes two layers: layer1 and layer2 in order
		/// IList<ILayer> layers = model.Layers
		/// </example>
		IList<ILayer> Layers { get; }

		/// <summary>
		/// Swap two layers in list <code>Layers</code> of model.
		/// <list type="unnumbered">
		/// <item>
		/// <term>
		/// If <i>lhs</i> equals <i>rhs</i>, it return false and nothing will be changed.
		/// </term>
		/// </item>
		/// <item>
		/// <item>
		/// <term>
		/// If <i>rhs</i> isn't found, it return false and nothing will be changed.
		/// </term>
		/// </item>
		/// <item>
		/// <term>
		/// It return true if <code>Layers</code> is updated.
		/// </term>
		/// </item>
		/// <item>
		/// <term>
		/// Then the <code>Model</code> will turned to be changed.
		/// </term>
		/// </item>
		/// </list>
		/// </summary>
		/// <param name="lhs">parameter that is used to
		/// appoint desired layer of model.</param>
		/// <param name="rhs">parameter that is used to
		/// appoint desired layer except <code>lhs</code>.</param>
		bool SwapLayerOrder(ILayer lhs, ILayer rhs);

		/// <summary>
		/// Move a layer to before or after another layer.
		/// <list type="unnumbered">
		/// <item>
		/// <term>
		/// It return false and nothing will be changed, if <i>item</i> dosen't in this list, or it is same as target <i>tar</i>,
		/// or target <i>tar</i> is not in this model.
		/// </term>
		/// </item>
		/// <item>
		/// <item>
		/// <term>
		/// It return false and nothing will be changed, if move <i>item</i> to the original position.
		/// </term>
		/// </item>
		/// <item>
		/// <term>
		/// It return true when <code>Layers</code> is updated.
		/// </term>
		/// </item>
		/// <item>
		/// <term>
		/// Then the <code>Model</code> will turned to be changed.
		/// </term>
		/// </item>
		/// </list>
		/// </summary>
		/// <param name="item">parameter that is used to
		/// appoint desired layer to be moved.</param>
		/// <param name="tar">parameter that is used to
		/// appoint current position of <code>item</code>.</param>
		/// <param name="before">boolean parameter used to
		/// appoint desired position at left side of <i>tar</i> with true firstly.</param>
		bool MoveLayer(ILayer item, ILayer tar, bool before);

		/// <summary>
		/// Sorts layers. It is necessary to adjust the layer order by ascending after adding a new layer.
		/// Then the <code>System.Collections.compare(ILayer lhs, ILayer rhs)</code> will return an int value signs the compare result.
		/// </summary>
		/// <param name="cmper">
		/// <code>System.Collections.compare(ILayer lhs, ILayer rhets)</code> returns an int value signs the compare result.
		/// </param>
		void SortLayers(Comparison<ILayer> cmper);

		/*** phase section ***/

		/// <summary>
		/// Gets whether <code>Model</code> has phases or not.
		/// </summary>
		bool IsPhased { get; }

		/// <summary>
		/// Gets a collection of phases belonging to the model and sorted by created ascending.
		/// <code>Phases</code> never be empty.
		/// </summary>
		IList<IPhase> Phases { get; }

		/// <summary>
		/// Gets phase by phases name, and creates one when it isn't found or return null.
		/// </summary>
		/// <param name="name">name of phase to search.</param>
		/// <param name="defIfNoExist">parameter whether to return default phase when the value is false or a new <code>Phase</code>
		/// otherwise when <i>name</i> isn't found.</param>
		IPhase GetPhase(string name, bool defIfNoExist);
		/// <summary>
		/// Lookup by shape. A top-level shape keeps its phase as the name in ITopLevelShape.Phase,
		/// and this overload reaches the IPhase object for it.
		/// </summary>
		IPhase GetPhase(ITopLevelShape ts);

		/// <summary>
		/// Get default phase which installed when model phased.
		/// </summary>
		IPhase DefaultPhase { get; }

		/// <summary>
		/// Appends a phase named <i>name</i> at end of list.
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		IPhase AddPhase(string name);

		/// <summary>
		/// Delete a phase by name in model. When the phase have top level shapes in it, these updated shapes to default phase. If there has only one phase in <code>Phases</code> that this method will return false always.
		/// </summary>
		/// <param name="name">parameter that is used to
		/// appoint desired phase to be deleted.</param>
		/// <returns>Reture true when deleted, otherwise reture false.</returns>
		bool DeletePhase(string name);

		/// <summary>
		/// Delete a phase in model. When the phase have top level shapes in it, these updated shapes to default phase. If there has only one phase in <code>Phases</code> that this method will return false always.
		/// </summary>
		/// <param name="phase">parameter that is used to
		/// appoint desired phase to be deleted.</param>
		/// <returns>Reture true when deleted, otherwise reture false.</returns>
		bool DeletePhase(IPhase phase);

		/// <summary>
		/// Swap two phases in list <code>Phases</code>.
		/// Three situations exist here, and the operations of these will display below:
		/// <list type="unnumbered">
		/// <item>
		/// <term>
		/// <item>
		/// If <i>lhs</i> equals <i>rhs</i>, it return false and nothing will be changed.
		/// </term>
		/// </item>
		/// <item>
		/// <term>
		/// If <i>rhs</i> isn't found, it return false and nothing will be changed.
		/// </term>
		/// </item>
		/// <item>
		/// <term>
		/// It return true if <code>Phases</code> is updated.
		/// </term>
		/// </item>
		/// </list>
		/// </summary>
		/// <param name="lhs">parameter that is used to
		/// appoint desired phase of model.</param>
		/// <param name="rhs">parameter that is used to
		/// appoint desired phase except <code>lhs</code>.</param>
		bool SwapPhaseOrder(IPhase lhs, IPhase rhs);

		/// <summary>
		/// Move a phase before or after another phase.
		/// It return false when <i>item</i> is't found or the target <i>tar</i> is as same as <i>item</i>.
		/// <list type="unnumbered">
		/// <item>
		/// <item>
		/// It return false when <i>item</i> is't found or the target <i>tar</i> is as same as <i>item</i>.
		/// </term>
		/// </item>
		/// <item>
		/// <term>
		/// It return false and nothing will be changed, if move <i>item</i> to the original position.
		/// </term>
		/// </item>
		/// <item>
		/// <term>
		/// It return true when <code>Phases</code> is updated.
		/// </term>
		/// </item>
		/// <item>
		/// <term>
		/// Then the <code>Model</code> will turned to be changed.
		/// </term>
		/// </item>
		/// </list>
		/// </summary>
		/// <param name="item">parameter that is used to
		/// appoint candiate phase which is to be moved.</param>
		/// <param name="tar">parameter that is used to
		/// appoint phase which defines desired position.</param>
		/// <param name="before">boolean parameter used to
		/// appoint desired position at left side of <i>tar</i> with true firstly.</param>
		bool MovePhase(IPhase item, IPhase tar, bool before);

		/// <summary>
		/// Sort phases. It is necessary to adjust the order by ascending after adding or deleting a phase.
		/// Then the <code>System.Collections.compare(Phase lhs, Phase rhs)</code> will return an int value signs the compare result.
		/// </summary>
		/// <param name="cmper">
		/// <code>System.Collections.compare(IPhase lhs, IPhase rhets)</code> returns an int value signs the compare result.
		/// </param>
		void SortPhases(Comparison<IPhase> cmper);

		/*** event section ***/

		/// <summary>
		/// Notify event which signs the start of changing.
		/// </summary>
		/// <param name="shape"></param>
		void OnShapeChanging(IShape shape);
		/// <summary>
		/// Notify change event handler which signs the start of changing.
		/// </summary>
		event ShapeEventHandlerEx ShapeChanging;

		/// <summary>
		/// Notify event which signs the finishing of changing.
		/// </summary>
		/// <param name="shape"></param>
		void OnShapeChanged(IShape shape);
		/// <summary>
		/// Notify change event handler which signs the finishing of changing.
		/// </summary>
		event ShapeEventHandlerEx ShapeChanged;

		/// <summary>
		///  Notify event to signify the start of label at changing.
		/// </summary>
		/// <param name="shape"></param>
		void OnShapeLabelChanging(IShape shape);
		/// <summary>
		///  Notify change event handler to signify the start of label at changing.
		/// </summary>
		event ShapeEventHandlerEx ShapeLabelChanging;

		/// <summary>
		/// Notify event to signify the finishing of label at changing.
		/// </summary>
		/// <param name="shape"></param>
		void OnShapeLabelChanged(IShape shape);
		/// <summary>
		/// Notify change event handler to signify the finishing of label at changing.
		/// </summary>
		event ShapeEventHandlerEx ShapeLabelChanged;

		/// <summary>
		/// Notify event when a new shape added.
		/// </summary>
		/// <param name="shape"></param>
		void OnShapeAdded(IShape shape);
		/// <summary>
		/// Notify event hanlder when a new shape added.
		/// </summary>
		event ShapeEventHandlerEx ShapeAdded;

		/// <summary>
		/// Notify event when remove a new shape.
		/// </summary>
		/// <param name="shape"></param>
		void OnShapeRemoving(IShape shape);
		/// <summary>
		/// Notify event hanlder when remove a new shape.
		/// </summary>
		event ShapeEventHandlerEx ShapeRemoving;


		/// <summary>
		/// Appends a delay update object to the collection and change the properties of the object after
		/// duplications has finished.
		/// </summary>
		/// <param name="obj">the object that is updated later</param>
		void AddDelayedUpdate(IDelayUpdate obj);

		/// <summary>
		/// Try pattern: use data only when this returns true. Html data is kept per shape, keyed by
		/// the IShape passed in.
		/// </summary>
		bool GetShapeHtmlData(IShape shape, out string data);
		/// <summary>
		/// The bool result lets a caller tell a store that was made from one that was not.
		/// </summary>
		bool SetShapeHtmlData(IShape shape, string data);
		/// <summary>
		/// Removes the entry for one shape, while ClearShapeHtmlData drops the entries of every
		/// shape.
		/// </summary>
		bool RemoveShapeHtmlData(IShape shape);
		void ClearShapeHtmlData();
	}

	/// <summary>
	/// The explicit numbers tie each style to an int, so renumbering would change what any stored
	/// integer means.
	/// </summary>
	public enum ModelPenStyle
	{
		Solid = 0,       // 实线
		Dash = 1,        // 虚线
		Dot = 2,         // __ __ __ __  短线
		DashDot = 3,     // __ . ____ . 长短线
		DashDotDot = 4,  // __ , ____ , 长短,长短线
	}

	/// <summary>
	/// Pen description with getters only. IPolyLine.LinePen and ITable.TablePen use their own
	/// types, ModelPen and TablePen.
	/// </summary>
	public interface IModelPen
	{
		ModelPenStyle Style { get; }
		double Thickness { get; }
		/// <summary>
		/// Packed uint colour in the same form as ILayer.Color, for example 0xffff0000.
		/// </summary>
		uint Color { get; }
		double DashRate { get; }
	}

	/// <summary>
	/// Turns a lookup key into display text, and the caller decides where that text comes from.
	/// </summary>
	public delegate string ModelLocalizationFunc(string key);
}
