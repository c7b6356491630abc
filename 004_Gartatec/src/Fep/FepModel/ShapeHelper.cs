/*
 * Extension helpers on shapes: collecting the products assigned to a shape, finding the tile
 * pattern that holds a product, removing a product, wrapping edits in commands, cloning, computing
 * device bounds, and testing whether a wall borders an elevation. Assignments are gathered the
 * same way throughout: stair units take theirs from StairwayHelper, and other shapes have theirs
 * filled in by FepShape.GetShapeAssignment. Commit, RemoveProduct and StartCommand open a command
 * on the shape model's CommandMgr. Commit and RemoveProduct also commit before the using block
 * disposes it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Gartatec.Fep.Model;
using Gartatec.Revertible;
using Gartatec.Xmlable;
using Gartatec.Serialization;
using Gartatec.Fep.Modeling;
using Gartatec.Fep.Views;
using Gartatec.Production;
using Gartatec.GeometryLib;
using Gartatec.M2CloudClient;

namespace Gartatec.Fep.FepModel
{
	public static class ShapeHelper
	{
		public static bool IsFormExist(this IShape shape)
		{
			// A form is treated as existing when the profile manager returns a non-empty URL for
			// the shape type at the 280x190 size.
			string url = M2Client.Instance.ProfileMgr.GetShapeHtmlFormUrl(shape.ShapeType, HtmlFormSize.dp280x190);

			if (String.IsNullOrEmpty(url))
				return false;
			return true;
		}

		public static List<IProduct> GetShapeAssignProduct(this IShape shape)
		{
			List<IProduct> products = new List<IProduct>();
			IList<IAssignment> assignments = new List<IAssignment>();

			// For stair units the empty list is replaced by the stairway helper's list; for other
			// shapes it is filled in place.
			if (shape is IStairUnit)
			{
				assignments = StairwayHelper.GetStairUnitAssignment(shape as IStairUnit);
			}
			else
				FepShape.GetShapeAssignment(shape, assignments);

			// Products from all assignments are merged without duplicates, keeping first-seen
			// order.
			foreach (IAssignment assignment in assignments)
			{

				foreach (IProduct product in assignment.Products)
				{
					ShapeHelper.AddProductToList(products, product);
				}
			}

			return products;
		}

		/// <summary>
		/// Appends the shape's assignments to the caller's list, so the caller can inspect them
		/// afterwards, and gathers their products without tile pattern detail.
		/// </summary>
		public static List<IProduct> GetShapeAssignProduct(this IShape shape, List<IAssignment> assignments)
		{
			List<IProduct> products = new List<IProduct>();

			if (shape is IStairUnit)
			{
				assignments.AddRange(StairwayHelper.GetStairUnitAssignment(shape as IStairUnit));
			}
			else
				FepShape.GetShapeAssignment(shape, assignments);

			FepShape.GetAssignedProducts(assignments, products, AssignedProductsType.withoutTilePatternDetail);

			return products;
		}

		private static void AddProductToList(IList<IProduct> products, IProduct product)
		{
			// A tile pattern is added as the pattern itself, not as its tiles, and only when it
			// holds at least one tile product, because the add sits inside the loop over them.
			if (product is ITilePattern)
			{
				foreach (ITileProduct tileProduct in (product as ITilePattern).TileProducts)
				{
					if (!products.Contains(product))
						products.Add(product);
				}
			}
			else
			{
				if (!products.Contains(product))
					products.Add(product);
			}
		}

		//해당 타일의 타일패턴을 구함.
		//스팟 배치 지갑바닥재할 때를 고려해서 작성
		public static ITilePattern GetShapeAssignTilePattern(this IShape shape, IProduct product)
		{
			List<IProduct> products = shape.GetShapeAssignProduct();

			foreach (IProduct shapeProduct in products)
			{
				if (shapeProduct is ITilePattern)
				{
					ITilePattern shapeTilePattern = shapeProduct as ITilePattern;
					// A product that is not an ITileProduct becomes null in this check.
					if (shapeTilePattern.TileProducts.Contains(product as ITileProduct))
						return shapeTilePattern;
				}
			}

			return null;
		}


		/// <summary>
		/// Does nothing when the shape or the action is null. A visible edit opens a command
		/// labelled with the localized COMMON_Modify text, and an invisible one opens an unlabelled
		/// command. The action runs and is committed inside the using block.
		/// </summary>
		public static void Commit<T1, T2>(this T1 shape, T2 value, Action<T1, T2> action, bool visible = true) where T1 : IShape
		{
			if (shape == null || action == null)
				return;
			CommandManager cmdMgr = shape.Model.CommandMgr;
			using (visible ? cmdMgr.Start(Gartatec.M2CloudClient.Localizer.QS("COMMON_Modify"), false) : cmdMgr.StartInvisible(false))
			{
				action(shape, value);
				cmdMgr.Commit(false);
			}
		}

		public static void RemoveProduct(this IShape shape, IProduct product)
		{
			using (shape.Model.CommandMgr.Start(Gartatec.M2CloudClient.Localizer.QS("COMMON_PartDelete"), false))
			{
				DoRemoveProduct(shape, product);
				shape.Model.CommandMgr.Commit(false);
			}
		}

		/// <summary>
		/// Opens no command itself; RemoveProduct is the wrapper that opens one around it.
		/// </summary>
		public static void DoRemoveProduct(this IShape shape, IProduct product)
		{
			IList<IAssignment> assignments = new List<IAssignment>();

			if (shape is IStairUnit)
			{
				assignments = StairwayHelper.GetStairUnitAssignment(shape as IStairUnit);
			}
			else
				FepShape.GetShapeAssignment(shape, assignments);

			foreach (IAssignment assignment in assignments)
			{
				// Empty assignments are skipped before removal.
				if (assignment.IsEmpty == false)
 					assignment.RemoveProduct(product);
			}
		}

		/// <summary>
		/// Copies the shape by serializing it inside a container to memory and reading it back, so
		/// the result is a separate object graph.
		/// </summary>
		public static IShape Clone(this IShape shape)
		{
			XmlableCtner ctner = new XmlableCtner();

			ctner.Objects.Add(shape);

			MemoryStream stream = new System.IO.MemoryStream();
			SerializerUtil.Serialize(ctner, stream);
			// The stream is rewound so that Deserialize reads from the start of what was just
			// written.
			stream.Seek(0, System.IO.SeekOrigin.Begin);

			XmlableCtner newCtner = SerializerUtil.Deserialize(stream) as XmlableCtner;

			stream.Close();

			return newCtner.Objects[0] as IShape;
		}

		public static Rect2d GetShapeBound(this IShape shape, Coordinate coordinate)
		{
			// Room, wall and elevation shapes use their prism floor's bounding rectangle,
			// stairways use the stairway helper's bounds, and any other shape gets an empty
			// rectangle at the origin.
			if (shape.ShapeType == ShapeType.Room || shape.ShapeType == ShapeType.Wall || shape.ShapeType == ShapeType.Elevation)
			{
				var prism = shape as IPrism;
				return coordinate.LogicalToDevice(prism.Floor.GeoRegion.BoundingRect);
			}

			else if (shape.ShapeType == ShapeType.Stairway)
			{
				var stair = shape as IStairway;

				return coordinate.LogicalToDevice(StairwayHelper.GetStairwayBounds(stair));
			}

			return new Rect2d(0, 0, 0, 0);
		}

		/// <summary>
		/// A plan line counts as an elevation side when its two endpoints exactly equal those of
		/// some floor line of an elevation of its prism, in either direction. The prism is taken as
		/// the third parent up from the line.
		/// </summary>
		public static bool IsElevationSide(this IShape shape)
		{
			IPlanLine wall = shape as IPlanLine;

			if (wall == null)
				return false;

			Point2d from = wall.GeoLine.From;
			Point2d to = wall.GeoLine.To;

			IPrism prism = wall.Parent.Parent.Parent as IPrism;

			if (prism != null)
			{
				foreach (IElevation elevation in prism.FloorElevations)
				{
					foreach (Line2dObj line in elevation.Floor.GeoRegion.Lines)
					{
						if ((from == line.From && to == line.To) || (from == line.To && to == line.From))
							return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Returns the open command without committing it, so the caller commits and disposes it.
		/// </summary>
		public static CommandManagerDisposer StartCommand(this IShape shape, bool isCommitVisible)
		{
			if(isCommitVisible)
				return shape.Model.CommandMgr.Start(Gartatec.M2CloudClient.Localizer.QS("COMMON_Modify"), false);
			else
				return shape.Model.CommandMgr.StartInvisible(false);
		}
	}
}
