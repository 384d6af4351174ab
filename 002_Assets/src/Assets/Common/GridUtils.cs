using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Common
{

	/// <summary>
	/// Класс-утилита используемый для иреализации перехода от позиции в сетке и обратно в позицию в юнити.
	/// </summary>
	public class GridUtils
	{
		/// <summary>
		/// Сколько пикселей в одном юнит имении.
		/// </summary>
		public const int UnitySpriteImportRatio = 100;

		/// <summary>
		/// Размер призмы на текстуре по оси X. В пикселях.
		/// Фиксированная величина.
		/// </summary>
		public const int PrismImageWidthInPixels = 320;

		/// <summary>
		/// Размер призм по оси X в юнити. = PrismImageWidthInPixels / UnitySpriteImportRatio
		/// </summary>
		public const float PrismWidthInUnits = 3.2f;

		/// <summary>
		/// Ширина верхней части призмы.
		/// </summary>
		public const float PrismTopWidth = 3.2f;

		/// <summary>
		/// Высота ьерхней части прзмы.
		/// </summary>
		public const float PrismTopHexagonHeight = PrismTopWidth / 2;

		/// <summary>
		/// Высота призмы.
		/// </summary>
		public const float PrismHeight = PrismTopWidth / 2;

		/// <summary>
		/// Ширина одной ячейки (алмаза) на сетке.
		/// </summary>
		public const float CellWidth = 0.5f;

		/// <summary>
		///  Высота одной ячейки (алмаза) на сетке.
		/// </summary>
		public const float CellHeight = 0.25f;

		/// <summary>
		/// Магическая константа, нужная для того, чтобы сделать индикатор доступности для установки на отдаленном кластере достаточно заметным
		/// даже на больтших дистанциях. Он не будет уменьшаться в размерах.
		/// </summary>
		public const float DebugScaleForCells = PrismWidthInUnits;

		/// <summary>
		/// Метод, перегоняющий позицию в 2D сетке в позицию в Unity.
		/// </summary>
		/// <param name="gridPosition">Позиция в 2D сетке.</param>
		/// <returns>Позиция в Unity.</returns>
		public static Vector2 CalculatePosition (Vector3 gridPosition)
		{
			var x = (float)(PrismTopHexagonHeight * (gridPosition.Y - gridPosition.X));
			var y = (float)((PrismTopWidth / 4) * (gridPosition.X + gridPosition.Y) + (gridPosition.Z * PrismTopHexagonHeight));
			return new Vector2 (x, y);
		}

		/// <summary>
		/// Метод, перегоняющий позицию в Unity в 3D сетку с 2D индексацией.
		/// </summary>
		/// <param name="position">Позиция в Unity.</param>
		/// <param name="k">Засемечение оси Z в 3D сетке.</param>
		/// <returns>2D позиция в 3D сетке.</returns>
		public static Vector3 Calculate2DIndexes(UnityEngine.Vector3 position, int k = 0){
			var i = Mathf.RoundToInt ((2 * position.y - position.x) / PrismWidthInUnits) - k;
			var j = Mathf.RoundToInt ((position.x + 2 * position.y) / PrismWidthInUnits) - k;
			return new Vector3 (i, j, k);
		}

		/// <summary>
		/// Устанавливает позицию на конкретном юните на месте позиции на конкретном будке по смещениям, которые прописанны на этом юните.
		/// </summary>
		/// <param name="shape">Масссив относительных от юнита смещений.</param>
		/// <param name="position">Позиция на будке.</param>
		/// <returns>Массив позиций, соответсующих позиции в яффе и смещениям удитов на этом ясффе.</returns>
		public static List<Vector3> CalculatePositionWithShape(List<Vector3> shape, Vector3 position){
			var newShape = new List<Vector3> ();
			for (int i = 0; i < shape.Count; i++) {
				newShape.Add (shape [i] + position);
			}
			return newShape;
		}

		/// <summary>
		/// Находит приблизительную центральную точку, вокруг которой разужмено юниты из спика точек.
		/// </summary>
		/// <returns>Центральная точка юнита.</returns>
		/// <param name="shape">Набор точек.</param>
		public static Vector3 FindCenterOfShape(List<Vector3> shape){
			Vector3 coords = new Vector3 ();
			for (int i = 0; i < shape.Count; i++) {
				coords += shape [i];
			}
			return (coords / shape.Count).Ceil ();
		}

		/// <summary>
		/// Метод, чтобы посчитать длину расстояния в 3D сетке, которую нужно пройти чтобы попасть из одной точки в другую.
		/// </summary>
		/// <returns>Длина вектора в 3D сетке.</returns>
		/// <param name="vec">Вектор в 3D сетке.</param>
		public static double CalculateRealLengthOfVector(Vector3 vec){
			return Math.Abs (vec.X) * CellWidth + Math.Abs (vec.Y) * CellHeight;
		}

		/// <summary>
		/// Метод, чтобы посчитать длину расстояния в 3D сетке, которую нужно пройти чтобы попасть из одной точки в другую.
		/// </summary>
		/// <returns>Длина вектора в 3D сетке.</returns>
		/// <param name="vec">Вектор в 3D сетке.</param>
		public static UnityEngine.Vector3 CalculateRealSizeOfVector(Vector3 vec){
			return new UnityEngine.Vector3(Mathf.Abs((float)vec.X) * CellWidth, Mathf.Abs((float)vec.Y) * CellHeight);
		}

		/// <summary>
		/// Находит все точки из которых состоит одна ячейка.
		/// </summary>
		/// <returns>Массив точек ячейки.</returns>
		/// <param name="position">Позиция ячейки.</param>
		public static List<UnityEngine.Vector3> GetCellAtPositionAsPointsArray(UnityEngine.Vector3 position){
			return new List<UnityEngine.Vector3>(){
				position - new UnityEngine.Vector3(PrismTopHexagonHeight, 0.0f),
				position + new UnityEngine.Vector3(0.0f, PrismTopWidth / 4),
				position + new UnityEngine.Vector3(PrismTopHexagonHeight, 0.0f),
				position - new UnityEngine.Vector3(0.0f, PrismTopWidth / 4),
				position - new UnityEngine.Vector3(PrismTopHexagonHeight, 0.0f)
			};
		}

		/// <summary>
		/// Находит массив точек, из которых состоит граница всего объекта.
		/// </summary>
		/// <returns>Границы объекта.</returns>
		/// <param name="cellsCenters">Массив ячееек, из которых состоит 3х мерный объект.</param>
		public static List<UnityEngine.Vector3> GetBorderOfCellsArray(List<Vector3> cellsCenters)
		{
			List<UnityEngine.Vector3> allPoints = new List<UnityEngine.Vector3>();
			float maxY = float.MinValue;
			float minY = float.MaxValue;
			for( int i = 0; i < cellsCenters.Count; i++ )
			{
				UnityEngine.Vector3 pos = GridUtils.CalculatePosition(cellsCenters[i]);
				pos.z = -1;
				allPoints.Add( pos - new UnityEngine.Vector3( PrismTopHexagonHeight, 0.0f) );
				allPoints.Add( pos + new UnityEngine.Vector3( 0.0f, PrismTopWidth / 4 ) );
				allPoints.Add( pos + new UnityEngine.Vector3( PrismTopHexagonHeight, 0.0f) );
				allPoints.Add( pos - new UnityEngine.Vector3( 0.0f, PrismTopWidth / 4 ) );

				float maxYOfCurentCell = pos.y + PrismTopWidth / 4;
				float minYOfCurentCell = pos.y - PrismTopWidth / 4;

				if( maxYOfCurentCell > maxY )
					maxY = maxYOfCurentCell;
				if( minYOfCurentCell < minY )
					minY = minYOfCurentCell;
			}

			Dictionary<int, UnityEngine.Vector3> maxXDict = new Dictionary<int, UnityEngine.Vector3>();			
			Dictionary<int, UnityEngine.Vector3> minXDict = new Dictionary<int, UnityEngine.Vector3>();			

			int ratio = GridUtils.UnitySpriteImportRatio;
			int step = Mathf.RoundToInt( (PrismTopWidth / 8) * ratio );

			int minRoundedY = Mathf.RoundToInt( minY * ratio );
			int maxRoundedY = Mathf.RoundToInt( maxY * ratio );

			for( int yCoord = minRoundedY; yCoord <= maxRoundedY; yCoord += step )
			{				
				for( int i = 0; i < allPoints.Count; i++ )
				{					
					UnityEngine.Vector3 point = allPoints[i];
					
					int roundedVecY = Mathf.RoundToInt( point.y * ratio );
					if( roundedVecY == yCoord ){
						if( maxXDict.ContainsKey(roundedVecY) )
						{
							if( point.x < maxXDict[roundedVecY].x )
								maxXDict[roundedVecY] = point;
						}
						else
						{
							maxXDict.Add( roundedVecY, point );
						}
						
						if( minXDict.ContainsKey(roundedVecY) )
						{
							if( point.x > minXDict[roundedVecY].x )
								minXDict[roundedVecY] = point;
						}
						else
						{
							minXDict.Add( roundedVecY, point );
						}						
					}
				}				
			}
			
			List<UnityEngine.Vector3> border = new List<UnityEngine.Vector3>();
			
			List<KeyValuePair<int, UnityEngine.Vector3> > maxXList = maxXDict.OrderByDescending(elem => elem.Key).ToList();
			for( int i = 0; i < maxXList.Count; i++ )
					border.Add( maxXList[i].Value );
			
			List<KeyValuePair<int, UnityEngine.Vector3> > minXList = minXDict.OrderBy(elem => elem.Key).ToList();
			for( int i = 0; i < minXList.Count; i++ )
					border.Add( minXList[i].Value );

			if( border.Last() == border.First() )
				border.RemoveAt( border.Count - 1 );

			return border;
		}
	}
}
