using System;
using System.Collections.Generic;

namespace RENREDOR.TubePro.Classes {
	[Serializable]
	public class Column
	{
		/// <summary>
		/// Only one X per column is stored, so tubes added here must share it.
		/// </summary>
		public double X; //Assuming that all X locations of tubes are the same in the same column so only required to save once
		public double Y; //Assuming that all Y locations of tubes are the same in the same column so only required to save once
		public int ColumnIndex;
		public int AssignedColumnIndex;
		public Section section;
		public string DisplayIndex;
		public List<Tube> Tubes = new List<Tube>();

		public Tube BottomMostTube
        {
            get
            {
				try
				{
					// An empty list makes Tubes[0] throw, which the catch turns into null; callers
					// must handle null.
					Tube BottomMostTube = Tubes[0];
					foreach (Tube t in Tubes)
					{
						// Strict comparison keeps the first tube found on ties; larger Y is
						// treated as further down.
						BottomMostTube = t.Y > BottomMostTube.Y ? t : BottomMostTube;
					}
					return BottomMostTube;
				}
				catch { return null; }
            }
        }

		public Tube TopMostTube
		{
			get
			{
				try
				{
					Tube TopMostTube = Tubes[0];
					foreach (Tube t in Tubes)
					{
						// Smaller Y is treated as higher; ties keep the earlier tube.
						TopMostTube = t.Y < TopMostTube.Y ? t : TopMostTube;
					}
					return TopMostTube;
				}
				catch { return null; }
			}
		}


		public Tube LeftMostTube
		{
			get
			{
				try
				{
					Tube LeftMostTube = Tubes[0];
					foreach (Tube t in Tubes)
					{
						// Ties on X keep the earliest tube in the list.
						LeftMostTube = t.X < LeftMostTube.X ? t : LeftMostTube;
					}
					return LeftMostTube;
				}
				catch { return null; }
			}
		}
		public Tube RightMostTube
		{
			get
			{
				try
				{
					Tube RightMostTube = Tubes[0];
					foreach (Tube t in Tubes)
					{
						RightMostTube = t.X > RightMostTube.X ? t : RightMostTube;
					}
					return RightMostTube;
				}
				catch { return null; }
			}
		}

		public int TubeCount
        {
            get
            {
				return Tubes.Count;
            }
        }
	}
}
