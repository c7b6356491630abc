using System;
using System.Collections.Generic;
using System.Linq;

using Gartatec.Xmlable;

using Gartatec.GeometryLib;
using System.Xml;
using Gartatec.Revertible;
using System.Collections;

namespace Gartatec.Fep.Model.Shapes
{
	/// <summary>
	/// Intellisense plan image. It's derived from smaller class <see cref="IDrawImage"/>
	/// for exposure to the scripts.
	/// </summary>
	[Xmlable("DrawImage", IsUnique = true)]
	public class DrawImage : IDrawImage
	{
		#region Common definition

		private ShapeValueSt<bool> _isActive = new ShapeValueSt<bool>(true);
		/// <summary>
		/// Protected interface for <see cref="IsActive"/>.
		/// Through this interface, you don't need to check if it's existed in model.
		/// </summary>
		/// <param name="value">Value</param>
		protected void SetIsActive(bool value)
		{
			SetIsActive(value, true);
		}

		protected void SetIsActive(bool value, bool logOwnerWarning)
		{
			_isActive.SetValue(this, SetIsActive_ValueInner, value, logOwnerWarning);
		}
		protected void SetIsActiveLazy(bool value, bool logOwnerWarning)
		{
			_isActive.SetLazyValue(this, SetIsActive_ValueInner, value, logOwnerWarning);
		}
		private void SetIsActive_ValueInner(bool value)
		{
			_isActive.SetValueInner(value);
		}

		#endregion

		private ShapeValueSt<string> _imageFile = default(ShapeValueSt<string>);
		/// <summary>
		/// Protected interface for <see cref="ImageFile"/>.
		/// Through this interface, you don't need to check if it's existed in model.
		/// </summary>
		/// <param name="value">Value</param>
		protected void SetImageFile(string value)
		{
			SetImageFile(value, true);
		}

		protected void SetImageFile(string value, bool logOwnerWarning)
		{
			_imageFile.SetValue(this, SetImageFile_ValueInner, value, logOwnerWarning);
		}
		protected void SetImageFileLazy(string value, bool logOwnerWarning)
		{
			_imageFile.SetLazyValue(this, SetImageFile_ValueInner, value, logOwnerWarning);
		}
		private void SetImageFile_ValueInner(string value)
		{
			_imageFile.SetValueInner(value);
		}

		private ShapeValueSt<string> _topImgFile = default(ShapeValueSt<string>);
		/// <summary>
		/// Protected interface for <see cref="TopImgFile"/>.
		/// Through this interface, you don't need to check if it's existed in model.
		/// </summary>
		/// <param name="value">Value</param>
		protected void SetTopImgFile(string value)
		{
			SetTopImgFile(value, true);
		}

		protected void SetTopImgFile(string value, bool logOwnerWarning)
		{
			_topImgFile.SetValue(this, SetTopImgFile_ValueInner, value, logOwnerWarning);
		}
		protected void SetTopImgFileLazy(string value, bool logOwnerWarning)
		{
			_topImgFile.SetLazyValue(this, SetTopImgFile_ValueInner, value, logOwnerWarning);
		}
		private void SetTopImgFile_ValueInner(string value)
		{
			_topImgFile.SetValueInner(value);
		}

		private ShapeValueSt<BitArray> _cadVis;
		protected void SetCadVis(BitArray value)
		{
			SetCadVis(value, true);
		}

		protected void SetCadVis(BitArray value, bool logOwnerWarning)
		{
			_cadVis.SetValue(this, SetCadVis_ValueInner, value, logOwnerWarning);
		}
		protected void SetCadVisLazy(BitArray value, bool logOwnerWarning)
		{
			_cadVis.SetLazyValue(this, SetCadVis_ValueInner, value, logOwnerWarning);
		}
		private void SetCadVis_ValueInner(BitArray value)
		{
			_cadVis.SetValueInner(value);
		} 

		private ShapeValueSt<BitArray> _cadTop;
		protected void SetCadTop(BitArray value)
		{
			SetCadTop(value, true);
		}

		protected void SetCadTop(BitArray value, bool logOwnerWarning)
		{
			_cadTop.SetValue(this, SetCadTop_ValueInner, value, logOwnerWarning);
		}
		protected void SetCadTopLazy(BitArray value, bool logOwnerWarning)
		{
			_cadTop.SetLazyValue(this, SetCadTop_ValueInner, value, logOwnerWarning);
		}
		private void SetCadTop_ValueInner(BitArray value)
		{
			_cadTop.SetValueInner(value);
		} 

		private ShapeValueSt<Matrix2dData> _matrix;
		protected void SetMatrix(Matrix2dData value)
		{
			SetMatrix(value, true);
		}

		protected void SetMatrix(Matrix2dData value, bool logOwnerWarning)
		{
			_matrix.SetValue(this, SetMatrix_ValueInner, value, logOwnerWarning);
		}
		protected void SetMatrixLazy(Matrix2dData value, bool logOwnerWarning)
		{
			_matrix.SetLazyValue(this, SetMatrix_ValueInner, value, logOwnerWarning);
		}
		private void SetMatrix_ValueInner(Matrix2dData value)
		{
			_matrix.SetValueInner(value);
		}

		private ShapeValueSt<double> _dpiX;
		protected void SetDpiX(double value)
		{
			SetDpiX(value, true);
		}

		protected void SetDpiX(double value, bool logOwnerWarning)
		{
			_dpiX.SetValue(this, SetDpiX_ValueInner, value, logOwnerWarning);
		}
		protected void SetDpiXLazy(double value, bool logOwnerWarning)
		{
			_dpiX.SetLazyValue(this, SetDpiX_ValueInner, value, logOwnerWarning);
		}
		private void SetDpiX_ValueInner(double value)
		{
			_dpiX.SetValueInner(value);
		}

		private ShapeValueSt<double> _dpiY;
		protected void SetDpiY(double value)
		{
			SetDpiY(value, true);
		}

		protected void SetDpiY(double value, bool logOwnerWarning)
		{
			_dpiY.SetValue(this, SetDpiY_ValueInner, value, logOwnerWarning);
		}
		protected void SetDpiYLazy(double value, bool logOwnerWarning)
		{
			_dpiY.SetLazyValue(this, SetDpiY_ValueInner, value, logOwnerWarning);
		}
		private void SetDpiY_ValueInner(double value)
		{
			_dpiY.SetValueInner(value);
		}

		private ShapeValueSt<double?> _bluePrintScale;
		protected void SetBluePrintScale(double? value)
		{
			SetBluePrintScale(value, true);
		}

		protected void SetBluePrintScale(double? value, bool logOwnerWarning)
		{
			_bluePrintScale.SetValue(this, SetBluePrintScale_ValueInner, value, logOwnerWarning);
		}
		protected void SetBluePrintScaleLazy(double? value, bool logOwnerWarning)
		{
			_bluePrintScale.SetLazyValue(this, SetBluePrintScale_ValueInner, value, logOwnerWarning);
		}
		private void SetBluePrintScale_ValueInner(double? value)
		{
			_bluePrintScale.SetValueInner(value);
		}

		private bool _everInModel = false;

		private IEventHandlerMgr _MatrixChangedMgr = EventHandlerMgr.Create();

		/// <summary>
		/// Fill property default value
		/// </summary>
		protected DrawImage()
		{
			this._cadVis = new ShapeValueSt<BitArray>(null);
			this._cadTop = new ShapeValueSt<BitArray>(null);
			// Defaults: the matrix flips the Y axis (m22 = -1), DPI is 96 and the blueprint scale
			// is 50.
			this._matrix = new ShapeValueSt<Matrix2dData>(new Matrix2dData(1, 0, 0, -1, 0, 0));
			this._dpiX = new ShapeValueSt<double>(96);
			this._dpiY = new ShapeValueSt<double>(96);
			this._bluePrintScale = new ShapeValueSt<double?>(50);
		}

		/// <summary>
		/// Initialize image with a default matrix
		/// </summary>
		/// <param name="file">Image file</param>
		/// <param name="dpiX">Dpi X. If it's not positive, will use property default value</param>
		/// <param name="dpiY">Dpi Y. If it's not positive, will use property default value</param>
		public DrawImage(string file, double dpiX, double dpiY)
			: this()
		{
			SetImageFile(file);
			// Non-positive DPI keeps the default 96. The matrix is then built from the final DPI
			// and the default scale.
			if (GeoMath.AreGeoGreater(dpiX, 0))
				SetDpiX(dpiX);
			if (GeoMath.AreGeoGreater(dpiY, 0))
				SetDpiY(dpiY);
			UpdateMatrixData();
		}

		#region INotifyPropertyChanged Members

		/// <summary>
		/// Occurs when a property value changes.
		/// </summary>
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Notify property changed
		/// </summary>
		/// <param name="name">Property name</param>
		protected void OnPropertyChanged(string name)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(name));
		}

		#endregion

		#region IShape Members

		/// <summary>
		/// イメージ型を取得します。
		/// </summary>
		public virtual ShapeType ShapeType
		{
			get { return Fep.Model.ShapeType.DrawImage; }
		}

		/// <summary>
		/// 形状タイプを取得します。
		/// </summary>
		public GeoType GeoType
		{
			get { return Fep.Model.GeoType.Area; }
		}

		public virtual bool Traverse(IShapeEnumerator se)
		{
			if (se.Skip(this))
				return false;

			// OnLeave is in a finally block so it always pairs with OnEnter, even if enumeration
			// throws. True from EnumrateShape is passed back to the caller.
			se.OnEnter(this, typeof(IDrawImage));
			try
			{
				if (se.EnumrateShape(this))
					return true;
			}
			finally
			{
				se.OnLeave(this, typeof(IDrawImage));
			}
			return false;
		}

		private IShape _parent;
		/// <summary>
		/// 上位図形を取得/アタッチします。
		/// </summary>
		public IShape Parent
		{
			get { return Shape.GetParent(ref _parent); }
			set { Shape.SetParent(this, ref _parent, value); }
		}

		public IModel Model
		{
			get { return Shape.GetModel(this); }
		}

		/// <summary>
		/// Already be in model?
		/// </summary>
		public bool EverInModel
		{
			get { return _everInModel; }
			set { _everInModel = value; }
		}

		/// <summary>
		/// Load image deifnition from xml
		/// </summary>
		/// <param name="xmlEle">Imported xml element</param>
		/// <param name="cnt">Context</param>
		public virtual void FromXml(XmlElement xmlEle, IXmlContext cnt)
		{
			ShapeId = XmlToolkit.GetAttribute(xmlEle, "shapeId");
			SetIsActive(xmlEle.GetBoolAttribute("isActive", true));
			string file = xmlEle.GetUnzippedPathFromAttribute(cnt, "imgFile", Shape.XmlUnzipImageResolver);
			SetImageFile(file);

			file = xmlEle.GetUnzippedPathFromAttribute(cnt, "topImgFile", Shape.XmlUnzipImageResolver);
			SetTopImgFile(file);
            
            _cadFile = xmlEle.GetUnzippedPathFromAttribute(cnt, "cadFile",null);
			_cadDrawMode = xmlEle.GetInt32Attribute("cadDrawMode", 0);
			SetCadVis(FromBase64String(xmlEle, "cadVis"));
			SetCadTop(FromBase64String(xmlEle, "cadTop"));

			// A missing attribute keeps the current value: 96, or whatever the constructor set.
			SetDpiX(xmlEle.GetDoubleAttribute("dpiX", _dpiX.Value));
			SetDpiY(xmlEle.GetDoubleAttribute("dpiY", _dpiY.Value));
			// A file that stores a matrix but no blueScale loads as a free-form image with a null
			// scale.
			SetBluePrintScale(xmlEle.GetAttributeAsDouble("blueScale"));
			string str = XmlToolkit.GetAttribute(xmlEle, "matrix");
			Matrix2dData? matrix = Matrix2dData.FromString(str);
			// With no stored matrix, the placement is rebuilt from DPI and scale. This is why both
			// are read before the matrix. A missing scale falls back to the default 50.
			if (!matrix.HasValue)
			{
				if (!_bluePrintScale.Value.HasValue)
					SetBluePrintScale(50);
				UpdateMatrixData();
			}
			else
			{
				SetMatrix(matrix.Value);
			}

			_intelliSenseData = xmlEle.FromChildElement(cnt, "intelliSenseData");

			// Cached render objects belong to the previous files and are rebuilt on demand.
			_drawObj = null;
			_cadObj = null;
			// A null property name tells listeners that every property may have changed.
			OnPropertyChanged(null);
		}

		/// <summary>
		/// Save image deifnition to a new xml element
		/// </summary>
		/// <param name="xmlEle">Exported xml element</param>
		/// <param name="cnt">Context</param>
		public virtual void ToXml(XmlElement xmlEle, IXmlContext cnt)
		{
			XmlToolkit.SetAttribute(xmlEle, "shapeId", ShapeId);
            xmlEle.SetAttribute("isActive", _isActive.Value, true);
            ILayer layer = this.GetParentShape<ILayer>();
			// Referenced files are stored under the parent layer's name, or under an empty name
			// when there is no layer.
			xmlEle.SetReferencedFileAttribute(cnt, "imgFile", _imageFile, "ImportedPlanImages", layer == null ? string.Empty : layer.Name, RefFileType.Image);
			xmlEle.SetReferencedFileAttribute(cnt, "topImgFile", _topImgFile, "ImportedPlanImages", layer == null ? string.Empty : layer.Name, RefFileType.Image);
			xmlEle.SetReferencedFileAttribute(cnt, "cadFile", _cadFile, "ImportedPlanImages", layer == null ? string.Empty : layer.Name, RefFileType.CAD);

			xmlEle.SetAttribute("cadDrawMode", _cadDrawMode, 0);
			ToBase64String(xmlEle, _cadVis.Value, "cadVis");
			ToBase64String(xmlEle, _cadTop.Value, "cadTop");

			xmlEle.SetAttribute("dpiX", _dpiX);
			xmlEle.SetAttribute("dpiY", _dpiY);
			// A null scale is omitted so that loading reads it back as null.
			if (_bluePrintScale.Value.HasValue)
				xmlEle.SetAttribute("blueScale", _bluePrintScale.Value.Value);
			// The matrix is always written, so reloading takes the stored-matrix branch.
			string str = _matrix.Value.ToString();
			XmlToolkit.SetAttribute(xmlEle, "matrix", str);

			xmlEle.ToChildElement(cnt, "intelliSenseData", _intelliSenseData);
		}

		/// <summary>
		/// 図形ID。
		/// </summary>
		public string ShapeId { get; set; }

		/// <summary>
		/// フェーズ指定可能かどうか
		/// </summary>
		public bool IsPhaseable { get { return false; } }

		/// <summary>
		/// フェーズを取得/設定する
		/// </summary>
		public string Phase { get { return string.Empty; } set { } }

		/// <summary>
		/// 複数作業時の作業者数を取得/設定する
		/// </summary>
		public int Duplication { get { return 1; } set { } }
		#endregion

		/// <summary>
		/// 有効かどうかを取得/設定する
		/// </summary>
		public bool IsActive
		{
			get { return _isActive.Value; }
			set { SetIsActive(value); }
		}

		/// <summary>
		/// 変換
		/// </summary>
		/// <param name="matrix">変換行列</param>
		public virtual void Transform(Matrix2d matrix)
		{
			if (matrix == null) return;

			// Any scale or shear breaks the link between the DPI-derived size and the blueprint
			// scale, so the scale is dropped. Rotate and Offset never clear it.
			if (!IsSimpleTransform(matrix))
				SetBluePrintScale(null);

			Matrix2d newMatrix = new Matrix2d(_matrix.Value);
			newMatrix.Multiply(matrix, Matrix2dOrder.Matrix2dOrderAppend);
			SetMatrix(newMatrix.MatrixData);

			OnMatrixChanged();
		}

		/// <summary>
		/// Determine if a matrix is simple, i.e, only translation/rotation
		/// </summary>
		private bool IsSimpleTransform(Matrix2d mt)
		{
			// Both unit axes must stay at length 1 and perpendicular. A mirror passes this test as
			// well as a pure rotation or translation.
			Vector2d vt = Vector2d.NormalUp;
			mt.Transform(ref vt);
			if (!GeoMath.AreGeoEqual(vt.Length, 1))
				return false;
			Vector2d vt2 = Vector2d.NormalRight;
			mt.Transform(ref vt2);
			if (!GeoMath.AreGeoEqual(vt2.Length, 1))
				return false;
			if (!GeoMath.IsZero(vt.Dot(vt2)))
				return false;
			return true;
		}

		/// <summary>
		/// 回転
		/// </summary>
		/// <param name="angle">回転角度</param>
		public virtual void Rotate(Angle angle)
		{
			Matrix2d newMatrix = new Matrix2d(_matrix.Value);
			newMatrix.Rotate(angle, Matrix2dOrder.Matrix2dOrderAppend);
			SetMatrix(newMatrix.MatrixData);

			OnMatrixChanged();
		}

		/// <summary>
		/// 指定された中点を中心に回転
		/// </summary>
		/// <param name="center">中心点</param>
		/// <param name="angle">回転角度</param>
		public virtual void RotateAt(Point2d center, Angle angle)
		{
			// Invalid angles and Angle.Right leave the matrix unchanged, unlike Rotate, which
			// applies any angle.
			if (!angle.IsValid || angle == Angle.Right)
				return;

			Matrix2d newMatrix = new Matrix2d(_matrix.Value);
			newMatrix.RotateAt(center, angle, Matrix2dOrder.Matrix2dOrderAppend);
			SetMatrix(newMatrix.MatrixData);

			OnMatrixChanged();
		}

		/// <summary>
		/// オフセット
		/// </summary>
		/// <param name="vt">オフセットベクトル</param>
		public virtual void Offset(Vector2d vt)
		{
			Matrix2d newMatrix = new Matrix2d(_matrix.Value);
			newMatrix.Translate(vt.I, vt.J, Matrix2dOrder.Matrix2dOrderAppend);
			SetMatrix(newMatrix.MatrixData);

			OnMatrixChanged();
		}

		/// <summary>
		/// ラベル表示文字列を取得/設定する。
		/// </summary>
		public string Label
		{
			get { return string.Empty; }
			set { }
		}

		/// <summary>
		/// ラベル編集可能かどうかを取得する。
		/// </summary>
		public bool IsLabelEditable { get { return false; } }

		/// <summary>
		/// ラベル位置を取得/設定する。
		/// </summary>
		public Point2d LabelPosition { get { return default(Point2d); } set { }}

		/// <summary>
		/// ラベル位置を更新する。
		/// </summary>
		public virtual void UpdateLabelPos()
		{
		}

		private object _drawObj;
		/// <summary>
		/// Image file
		/// </summary>
		public string ImageFile
		{
			get { return _imageFile; }
			set
			{
				// An equal value returns before any setter or undo entry is recorded.
				if (_imageFile.Value == value)
					return;
				SetImageFile(value);
				IRevertibleArea riArea = Model;
				Command cmd = riArea == null ? null : riArea.ModifyCommand;
				if (cmd != null)
				{
					// Undo and redo both drop the cached image. The restored file name then gets a
					// fresh render object instead of the stale one.
					cmd.AddChange(
						() => _drawObj = null,
						() => _drawObj = null);
				}
				_drawObj = null;
			}
		}

		/// <summary>
		/// Top image file
		/// </summary>
		public string TopImgFile
		{
			get { return _topImgFile; }
			set
			{
				if (_topImgFile.Value == value)
					return;
				SetTopImgFile(value);
				IRevertibleArea riArea = Model;
				Command cmd = riArea == null ? null : riArea.ModifyCommand;
				if (cmd != null)
				{
					cmd.AddChange(
						() => _drawObj = null,
						() => _drawObj = null);
				}
				_drawObj = null;
			}
		}

		private string _cadFile;
		/// <summary>
		/// CAD file
		/// </summary>
		public string CadFile
		{
			get { return _cadFile; }
			set
			{
				// Plain field, so a change here doesn't go through the ShapeValueSt setters the
				// other properties use.
				if (_cadFile == value)
					return;
				_cadFile = value;
				_cadObj = null;
				OnPropertyChanged(null);
			}
		}

		private int _cadDrawMode;
		public int CadDrawMode
		{
			get { return _cadDrawMode; }
			set { _cadDrawMode = value; }
		}

		public BitArray CadVisibleLayers
		{
			// Returns a copy so callers can't change the stored layer bits in place. The setter
			// copies its input for the same reason.
			get { return _cadVis.Value == null ? null : _cadVis.Value.Clone() as BitArray; }
			set
			{
				if (IsEqual(_cadVis.Value, value))
					return;
				SetCadVis(value == null ? null : value.Clone() as BitArray);
				IRevertibleArea riArea = Model;
				Command cmd = riArea == null ? null : riArea.ModifyCommand;
				if (cmd != null)
				{
					// Undo and redo both drop the cached CAD object so it is rebuilt with the
					// restored layer set.
					cmd.AddChange(
						() => _cadObj = null,
						() => _cadObj = null);
				}
				_cadObj = null;
			}
		}

		public BitArray CadTopLayers
		{
			get { return _cadTop.Value == null ? null : _cadTop.Value.Clone() as BitArray; }
			set
			{
				if (IsEqual(_cadTop.Value, value))
					return;
				SetCadTop(value == null ? null : value.Clone() as BitArray);
				IRevertibleArea riArea = Model;
				Command cmd = riArea == null ? null : riArea.ModifyCommand;
				if (cmd != null)
				{
					cmd.AddChange(
						() => _cadObj = null,
						() => _cadObj = null);
				}
				_cadObj = null;
			}
		}

		/// <summary>
		/// Determine if the content of two <see cref="BitArray"/> are the same.
		/// Actually, <see cref="BitArray"/> doesn't implement <see cref="object.Equals(object)"/>,
		/// so we have to do that by ourselves.
		/// </summary>
		/// <param name="lhs">Left-hand operand</param>
		/// <param name="rhs">Right-hand operand</param>
		/// <returns>True means the same</returns>
		private static bool IsEqual(BitArray lhs, BitArray rhs)
		{
			// A null on either side counts as different, so assigning null always goes on to set
			// the value and clear the CAD cache.
			if (lhs == null || rhs == null)
				return false;
			if (lhs == rhs)
				return true;
			if (lhs.Count != rhs.Count)
				return false;
			for (int i = 0; i < lhs.Count; i++)
			{
				if (lhs[i] != rhs[i])
					return false;
			}
			return true;
		}

		private object _cadObj;
		public object CadObj
		{
			get { return _cadObj; }
			set { _cadObj = value; }
		}

		/// <summary>
		/// Transform matrix
		/// </summary>
		public Matrix2dData MatrixData
		{
			get { return _matrix; }
			set
			{
				if (_matrix.Value == value)
					return;
				SetMatrix(value);
				// An explicit matrix is no longer derived from the blueprint scale, so the scale
				// is cleared. Later DPI or scale updates won't rewrite this matrix.
				SetBluePrintScale(null);
				OnMatrixChanged();
			}
		}

		/// <summary>
		/// Update what is meant to be affected by blue print scale
		/// </summary>
		/// <returns>Image transform caused by the blue print scale, or null</returns>
		private Matrix2d UpdateMatrixData()
		{
			// A null blueprint scale means a free-form placement: the matrix is left untouched and
			// null is returned.
			if (_bluePrintScale.Value == null)
				return null;
			Matrix2d mt = new Matrix2d(_matrix);
			double? uniScale = mt.GetUniformScale();
			double x = _matrix.Value.m31, y = _matrix.Value.m32;
			// Without a usable uniform scale, or when the X and Y DPI differ, the matrix is
			// rebuilt from the DPI alone. Only the translation (m31, m32) survives, so any
			// rotation in the old matrix is dropped.
			if (uniScale == null || GeoMath.AreGeoEqual(uniScale.Value, 0) || !GeoMath.AreGeoEqual(_dpiX.Value, _dpiY.Value))
			{
				// 25.4 turns a per-inch DPI into millimetres per pixel, times the blueprint scale.
				// With 96 DPI and scale 50, one pixel spans 25.4 / 96 × 50 ≈ 13.23 units. The
				// negative height keeps the Y flip of the default matrix.
				double width = 25.4 / _dpiX.Value * _bluePrintScale.Value.Value;
				double height = 25.4 / _dpiY.Value * _bluePrintScale.Value.Value;
				Matrix2dData mtd = new Matrix2dData(width, 0, 0, -height, x, y);
				SetMatrix(mtd);
				OnMatrixChanged();
				if (!mt.Invert())
					return null;
				// Returns the old-to-new mapping, inverse(old) × new. If the old matrix can't be
				// inverted the result is null, but the new matrix has already been applied and
				// announced.
				mt.Multiply(new Matrix2d(_matrix), Matrix2dOrder.Matrix2dOrderAppend);
				return mt;
			}
			else
			{
				// The DPIs are equal within tolerance here, so their mean is used. Scaling about
				// (x, y) keeps the placement point and rotation. Example: 96 DPI, scale 100 and
				// current uniform scale 13.23 give a target of 26.46, so scale = 2.
				double size = (_dpiX.Value + _dpiY.Value) / 2;
				double actualSize = 25.4 / size * _bluePrintScale.Value.Value;
				double scale = actualSize / uniScale.Value;
				Matrix2d mt2 = new Matrix2d();
				mt2.ScaleAt(new Point2d(x, y), scale, scale, Matrix2dOrder.Matrix2dOrderAppend);
				Matrix2d mt3 = new Matrix2d(_matrix.Value);
				mt3.Multiply(mt2, Matrix2dOrder.Matrix2dOrderAppend);
				SetMatrix(mt3.MatrixData);
				OnMatrixChanged();
				return mt2;
			}
		}

		///<summary>DpiX access</summary>
		public double DpiX { get { return _dpiX.Value; } }

		///<summary>DpiY access</summary>
		public double DpiY { get { return _dpiY.Value; } }

		/// <summary>ブリントスケール</summary>
		public double? BluePrintScale
		{
			get { return _bluePrintScale; }
			set
			{
				// Rules: null over null, non-positive values and near-equal values are ignored.
				// Setting null clears the scale but leaves the matrix as it is.
				if (value == null && _bluePrintScale.Value == null)
					return;

				if (value != null && GeoMath.AreGeoLessOrEqual(value.Value, 0))
					return;

				if (value != null && _bluePrintScale.Value != null &&
					GeoMath.AreGeoEqual(_bluePrintScale.Value.Value, value.Value))
					return;

				SetBluePrintScale(value);
				UpdateMatrixData();
			}
		}

		/// <summary>
		/// Copy matrix and blue print scale
		/// </summary>
		/// <param name="rhs">a source</param>
		/// <returns>Succeeded</returns>
		public bool CopyMaxtrixScale(IDrawImage rhs)
		{
			if (rhs == null)
				return false;
			if (rhs == this)
				return true;

			// Check DPI first
			if (!Equiv(DpiX, rhs.DpiX)
				|| !Equiv(DpiY, rhs.DpiY))
				return false;

			SetMatrix(rhs.MatrixData);
			SetBluePrintScale(rhs.BluePrintScale);
			return true;
		}

		/// <summary>
		/// ブリントスケールを設定し、マトリクスを再計算する
		/// </summary>
		/// <param name="bps">ブリントスケール</param>
		/// <returns>旧座標系から新座標系に変換する行列。変換できない場合は null。</returns>
		public Matrix2d SetBluePrintScale(double bps)
		{
			// An unchanged scale returns identity, since nothing moves. Zero keeps the current
			// scale but still recomputes the matrix. Only zero is skipped here; the property
			// setter also rejects negatives.
			if (_bluePrintScale.Value != null
				&& GeoMath.AreGeoEqual(_bluePrintScale.Value.Value, bps))
				return new Matrix2d();
			if (!GeoMath.AreGeoEqual(bps, 0))
				SetBluePrintScale(new double?(bps));
			return UpdateMatrixData();
		}

		public object DrawObj
		{
			get { return _drawObj; }
			set { _drawObj = value; }
		}

		/// <summary>
		/// Determine if two value are equivalent
		/// </summary>
		/// <param name="d1">Value 1</param>
		/// <param name="d2">Value 2</param>
		/// <returns>True if the difference is very small, false otherwise</returns>
		internal static bool Equiv(double d1, double d2)
		{
			double temp = Math.Min(Math.Abs(d1), Math.Abs(d2));
			// Tolerance is 1/50 of the smaller magnitude, capped at 0.1. For 2 and 2.03 the
			// tolerance is 0.04, so they match. For 96 and 96.5 it is capped at 0.1, so they
			// don't.
			temp = Math.Min(0.1, temp / 50);
			return GeoMath.AreGeoEqual(d1, d2, temp);
		}

		private IXmlable _intelliSenseData;
		/// <summary>
		/// Intellisense data
		/// </summary>
		public IXmlable IntelliSenseData
		{
			get { return _intelliSenseData; }
			set { _intelliSenseData = value; }
		}

		public event EventHandler MatrixChanged
		{
			add { _MatrixChangedMgr.AddHandler(value); }
			remove { _MatrixChangedMgr.RemoveHandler(value); }
		}

		/// <summary>
		/// Notify matrix changed
		/// </summary>
		protected void OnMatrixChanged()
		{
			_MatrixChangedMgr.DeliverEvent(this, EventArgs.Empty);
		}

		/// <summary>
		/// Restore binary data from xml element
		/// </summary>
		/// <param name="xmlEle">Xml element</param>
		/// <param name="eleName">Name of attribute containing binary data</param>
		/// <returns>Restored bit array</returns>
		private static BitArray FromBase64String(XmlElement xmlEle, string eleName)
		{
			string str = XmlToolkit.GetAttribute(xmlEle, eleName);
			// A missing or empty attribute means no layer bits were stored and yields null.
			if (string.IsNullOrEmpty(str))
				return null;
			byte[] temp = Convert.FromBase64String(str);
			BitArray result = new BitArray(temp);
			return result;
		}

		/// <summary>
		/// Save binary data to xml element
		/// </summary>
		/// <param name="xmlEle">Xml element</param>
		/// <param name="ba">The binary data</param>
		/// <param name="baName">Attribute name</param>
		private static void ToBase64String(XmlElement xmlEle, BitArray ba, string baName)
		{
			// Null or empty arrays write no attribute, so both reload as null.
			if (ba != null && ba.Count > 0)
			{
				// Rounds the bit count up to whole bytes, e.g. 10 bits need 10 / 8 + 1 = 2 bytes.
				// The spare bits are written as false, and on load the array comes back with bytes
				// × 8 bits (16 here), not the original count.
				byte[] temp = new byte[ba.Count / 8 + ((ba.Count % 8) > 0 ? 1 : 0)];
				ba.CopyTo(temp, 0);
				XmlToolkit.SetAttribute(xmlEle, baName, Convert.ToBase64String(temp));
			}
		}
	}
}
