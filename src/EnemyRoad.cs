/*
 * Holds fixed waypoint tables for enemy movement, plus fixed spawn and item positions, all as
 * public static Vector3 arrays with z at 0, so any script can read one shared copy without an
 * EnemyRoad instance. One-dimensional arrays are single routes, and most have a partner array that
 * lists the same points in reverse order. Two-dimensional car and tank tables pack both directions
 * or several lanes into rows, read as [row, point]. The component itself only keeps an
 * inspector-assigned Transform path and draws it in the editor with iTween.
 */
using UnityEngine;

public class EnemyRoad : MonoBehaviour
{
	/// <summary>
	/// Waypoints filled in from the inspector and read only by OnDrawGizmos here; none of the
	/// static tables below use them.
	/// </summary>
	public Transform[] path;

	/// <summary>
	/// Eight-point car route that starts upper right and ends lower left; unlike most routes here,
	/// no array in this class holds it reversed.
	/// </summary>
	public static Vector3[] car_path0 = new Vector3[]
	{					
		new Vector3(146.8076f, 138.3952f, 0f),
		new Vector3(114.7484f, 15.95615f, 0f),
		new Vector3(66.10332f, -85.36809f, 0f),
		new Vector3(-105.4111f, -62.56607f, 0f),
		new Vector3(-74.14893f, 113.8479f, 0f),
		new Vector3(101.8949f, 100.7807f, 0f),
		new Vector3(67.77654f, -84.38316f, 0f),
		new Vector3(-185.4875f, -89.58336f, 0f)
	};
	
	/// <summary>
	/// Two rows of eight points each, with row 1 being row 0 backwards, so car_path3[1, 0] equals
	/// car_path3[0, 7]; GetLength(1) gives the 8 points per row.
	/// </summary>
	public static Vector3[,] car_path3 = new Vector3[,]
	{
		{
			new Vector3(-253.335f, 465.5673f, 0),
			new Vector3(92.32351f, 34.30588f, 0),
			new Vector3(-17.92741f, -97.8886f, 0),
			new Vector3(-202.0386f, 116.8919f, 0),
			new Vector3(-74.14893f, 226.5306f, 0),
			new Vector3(101.8949f, 0.6175417f, 0),
			new Vector3(-49.8567f, -84.38316f, 0),
			new Vector3(-366.1332f, 352.777f, 0)
		},
		{
			new Vector3(-366.1332f, 352.777f, 0),
			new Vector3(-49.8567f, -84.38316f, 0),
			new Vector3(101.8949f, 0.6175417f, 0),
			new Vector3(-74.14893f, 226.5306f, 0),
			new Vector3(-202.0386f, 116.8919f, 0),
			new Vector3(-17.92741f, -97.8886f, 0),
			new Vector3(92.32351f, 34.30588f, 0),
			new Vector3(-253.335f, 465.5673f, 0)
		}
	};
	
	/// <summary>
	/// Same two-row layout with four points per row, and row 1 is again row 0 in reverse.
	/// </summary>
	public static Vector3[,] car_path7 = new Vector3[,]
	{
		{
			new Vector3(324.7384f, -368.0413f, 0),
			new Vector3(40.6791f, 129.5132f, 0),
			new Vector3(-128.2132f, 41.33512f, 0),
			new Vector3(164.1192f, -453.0393f, 0)
		},
		{
			new Vector3(164.1192f, -453.0393f, 0),
			new Vector3(-128.2132f, 41.33512f, 0),
			new Vector3(40.6791f, 129.5132f, 0),
			new Vector3(324.7384f, -368.0413f, 0)
		}
	};
	
	/// <summary>
	/// Seven-point route; car_path41 holds the same points in reverse.
	/// </summary>
	public static Vector3[] car_path11 = new Vector3[]
	{
		new Vector3(343.6635f, 423.9002f, 0f),
		new Vector3(111.1266f, -57.4735f, 0f),
		new Vector3(-105.0147f, -62.61654f, 0f),
		new Vector3(-78.44893f, 123.5843f, 0f),
		new Vector3(98.1581f, 106.3252f, 0f),
		new Vector3(64.41409f, -92.68108f, 0f),
		new Vector3(-370.389f, -72.74454f, 0f)
	};
	
	/// <summary>
	/// Reverse of car_path11: index i here matches car_path11[6 - i].
	/// </summary>
	public static Vector3[] car_path41 = new Vector3[]
	{
		new Vector3(-370.389f, -72.74454f, 0f),
		new Vector3(64.41409f, -92.68108f, 0f),
		new Vector3(98.1581f, 106.3252f, 0f),
		new Vector3(-78.44893f, 123.5843f, 0f),
		new Vector3(-105.0147f, -62.61654f, 0f),
		new Vector3(111.1266f, -57.4735f, 0f),
		new Vector3(343.6635f, 423.9002f, 0f)
	};
	
	/// <summary>
	/// Six-point route; car_path12 runs it the other way.
	/// </summary>
	public static Vector3[] car_path42 = new Vector3[]
	{
		new Vector3(-388.7978f, 86.382f, 0f),
		new Vector3(88.1256f, 109.155f, 0f),
		new Vector3(93.00772f, -80.59408f, 0f),
		new Vector3(-88.94752f, -87.08834f, 0f),
		new Vector3(-97.1583f, 82.7435f, 0f),
		new Vector3(217.3117f, 517.6364f, 0f)
	};
	
	/// <summary>
	/// car_path42 backwards, so index i matches car_path42[5 - i].
	/// </summary>
	public static Vector3[] car_path12 = new Vector3[]
	{
		new Vector3(217.3117f, 517.6364f, 0f),
		new Vector3(-97.1583f, 82.7435f, 0f),
		new Vector3(-88.94752f, -87.08834f, 0f),
		new Vector3(93.00772f, -80.59408f, 0f),
		new Vector3(88.1256f, 109.155f, 0f),
		new Vector3(-388.7978f, 86.382f, 0f)
	};
	
	/// <summary>
	/// Six-point route; car_path51 runs it the other way.
	/// </summary>
	public static Vector3[] car_path81 = new Vector3[]
	{
		new Vector3(436.6616f, -81.76715f, 0f),
		new Vector3(-80.01767f, -89.76593f, 0f),
		new Vector3(-93.6088f, 112.7573f, 0f),
		new Vector3(101.0143f, 107.974f, 0f),
		new Vector3(91.67624f, -84.47877f, 0f),
		new Vector3(-264.0434f, -518.2894f, 0f)
	};
	
	/// <summary>
	/// Reverse of car_path81, so it starts where car_path81 ends.
	/// </summary>
	public static Vector3[] car_path51 = new Vector3[]
	{
		new Vector3(-264.0434f, -518.2894f, 0f),
		new Vector3(91.67624f, -84.47877f, 0f),
		new Vector3(101.0143f, 107.974f, 0f),
		new Vector3(-93.6088f, 112.7573f, 0f),
		new Vector3(-80.01767f, -89.76593f, 0f),
		new Vector3(436.6616f, -81.76715f, 0f)
	};
	
	/// <summary>
	/// Seven-point route; car_path82 runs it the other way.
	/// </summary>
	public static Vector3[] car_path52 = new Vector3[]
	{
		new Vector3(-381.318f, -453.1087f, 0f),
		new Vector3(-105.1934f, 76.99113f, 0f),
		new Vector3(88.10658f, 105.3507f, 0f),
		new Vector3(88.35475f, -76.32535f, 0f),
		new Vector3(-90.12263f, -69.16328f, 0f),
		new Vector3(-46.97914f, 127.9233f, 0f),
		new Vector3(400.2823f, 79.81418f, 0f)
	};
	
	/// <summary>
	/// Reverse of car_path52, so it starts where car_path52 ends.
	/// </summary>
	public static Vector3[] car_path82 = new Vector3[]
	{
		new Vector3(400.2823f, 79.81418f, 0f),
		new Vector3(-46.97914f, 127.9233f, 0f),
		new Vector3(-90.12263f, -69.16328f, 0f),
		new Vector3(88.35475f, -76.32535f, 0f),
		new Vector3(88.10658f, 105.3507f, 0f),
		new Vector3(-105.1934f, 76.99113f, 0f),
		new Vector3(-381.318f, -453.1087f, 0f)
	};
	
	/// <summary>
	/// Two rows of eight, with row 1 reversing row 0; both ends lie far below the origin near y
	/// -475, while the middle points stay within about 250 units of it.
	/// </summary>
	public static Vector3[,] car_path6 = new Vector3[,]
	{
		{
			new Vector3(-72.09455f, -479.1301f, 0f),
			new Vector3(-98.02181f, 64.59613f, 0f),
			new Vector3(86.93203f, 95.60668f, 0f),
			new Vector3(144.3625f, -195.5946f, 0f),
			new Vector3(-132.3877f, -202.9696f, 0f),
			new Vector3(-92.27651f, 95.94269f, 0f),
			new Vector3(101.215f, 60.94643f, 0f),
			new Vector3(72.4119f, -475.4833f, 0f)
		},
		{
			new Vector3(72.4119f, -475.4833f, 0f),
			new Vector3(101.215f, 60.94643f, 0f),
			new Vector3(-92.27651f, 95.94269f, 0f),
			new Vector3(-132.3877f, -202.9696f, 0f),
			new Vector3(144.3625f, -195.5946f, 0f),
			new Vector3(86.93203f, 95.60668f, 0f),
			new Vector3(-98.02181f, 64.59613f, 0f),
			new Vector3(-72.09455f, -479.1301f, 0f)
		}
	};
	
	/// <summary>
	/// Two rows of four; each row starts and ends near y 445 to 450, with two middle points just
	/// below the origin, and row 1 is row 0 reversed.
	/// </summary>
	public static Vector3[,] car_path2 = new Vector3[,]
	{
		{
			new Vector3(-85.27073f, 443.9502f, 0f),
			new Vector3(-98.70369f, -49.05505f, 0f),
			new Vector3(102.1375f, -42.48986f, 0f),
			new Vector3(73.30376f, 450.5524f, 0f)
		},
		{
			new Vector3(73.30376f, 450.5524f, 0f),
			new Vector3(102.1375f, -42.48986f, 0f),
			new Vector3(-98.70369f, -49.05505f, 0f),
			new Vector3(-85.27073f, 443.9502f, 0f)
		}
	};
	
	/// <summary>
	/// Fourteen-point plane route; between its outer start and end it passes the corners of a
	/// square about 100 units wide around the origin for roughly two laps. plane_path5 reverses it.
	/// </summary>
	public static Vector3[] plane_path1 = new Vector3[]
	{
		new Vector3(191.1319f, 261.8731f, 0f),
		new Vector3(69.15784f, 115.5044f, 0f),
		new Vector3(-41.69979f, 62.80621f, 0f),
		new Vector3(-47.62109f, -50.93283f, 0f),
		new Vector3(52.71127f, -49.56039f, 0f),
		new Vector3(49.63813f, 56.58427f, 0f),
		new Vector3(-51.46806f, 50.25795f, 0f),
		new Vector3(-43.72385f, -62.23449f, 0f),
		new Vector3(56.75525f, -55.79073f, 0f),
		new Vector3(49.03234f, 54.43464f, 0f),
		new Vector3(-45.73653f, 57.6811f, 0f),
		new Vector3(-53.42704f, -35.67888f, 0f),
		new Vector3(-53.71749f, -133.6302f, 0f),
		new Vector3(-134.0384f, -268.7988f, 0f)
	};
	
	/// <summary>
	/// Reverse of plane_path1, entering from the lower-left end.
	/// </summary>
	public static Vector3[] plane_path5 = new Vector3[]
	{
		new Vector3(-134.0384f, -268.7988f, 0f),
		new Vector3(-53.71749f, -133.6302f, 0f),
		new Vector3(-53.42704f, -35.67888f, 0f),
		new Vector3(-45.73653f, 57.6811f, 0f),
		new Vector3(49.03234f, 54.43464f, 0f),
		new Vector3(56.75525f, -55.79073f, 0f),
		new Vector3(-43.72385f, -62.23449f, 0f),
		new Vector3(-51.46806f, 50.25795f, 0f),
		new Vector3(49.63813f, 56.58427f, 0f),
		new Vector3(52.71127f, -49.56039f, 0f),
		new Vector3(-47.62109f, -50.93283f, 0f),
		new Vector3(-41.69979f, 62.80621f, 0f),
		new Vector3(69.15784f, 115.5044f, 0f),
		new Vector3(191.1319f, 261.8731f, 0f)
	};
	
	/// <summary>
	/// Six points zigzagging across the middle; plane_path7 reverses them.
	/// </summary>
	public static Vector3[] plane_path3 = new Vector3[]
	{
		new Vector3(-121.3503f, 261.8731f, 0f),
		new Vector3(155.1567f, -51.71724f, 0f),
		new Vector3(89.79674f, -88.0394f, 0f),
		new Vector3(-112.7196f, 130.5704f, 0f),
		new Vector3(-150.8526f, 62.57309f, 0f),
		new Vector3(154.8708f, -281.6614f, 0f)
	};
	
	/// <summary>
	/// Reverse of plane_path3.
	/// </summary>
	public static Vector3[] plane_path7 = new Vector3[]
	{
		new Vector3(154.8708f, -281.6614f, 0f),
		new Vector3(-150.8526f, 62.57309f, 0f),
		new Vector3(-112.7196f, 130.5704f, 0f),
		new Vector3(89.79674f, -88.0394f, 0f),
		new Vector3(155.1567f, -51.71724f, 0f),
		new Vector3(-121.3503f, 261.8731f, 0f)
	};
	
	/// <summary>
	/// Ten points running from the top (y 233) to the bottom (y -235); plane_path6 reverses them.
	/// </summary>
	public static Vector3[] plane_path2 = new Vector3[]
	{
		new Vector3(10.64241f, 233.6257f, 0f),
		new Vector3(22.30873f, 158.2033f, 0f),
		new Vector3(92.81833f, 95.5809f, 0f),
		new Vector3(94.38212f, -80.6737f, 0f),
		new Vector3(14.48552f, -86.18031f, 0f),
		new Vector3(-14.99256f, 97.07095f, 0f),
		new Vector3(-93.9556f, 84.45379f, 0f),
		new Vector3(-90.93557f, -66.36382f, 0f),
		new Vector3(2.779972f, -132.2907f, 0f),
		new Vector3(16.77768f, -235.7482f, 0f)
	};
	
	/// <summary>
	/// Reverse of plane_path2, running from bottom to top.
	/// </summary>
	public static Vector3[] plane_path6 = new Vector3[]
	{
		new Vector3(16.77768f, -235.7482f, 0f),
		new Vector3(2.779972f, -132.2907f, 0f),
		new Vector3(-90.93557f, -66.36382f, 0f),
		new Vector3(-93.9556f, 84.45379f, 0f),
		new Vector3(-14.99256f, 97.07095f, 0f),
		new Vector3(14.48552f, -86.18031f, 0f),
		new Vector3(94.38212f, -80.6737f, 0f),
		new Vector3(92.81833f, 95.5809f, 0f),
		new Vector3(22.30873f, 158.2033f, 0f),
		new Vector3(10.64241f, 233.6257f, 0f)
	};
	
	/// <summary>
	/// Ten points running from the left (x -271) to the right (x 237).
	/// </summary>
	public static Vector3[] plane_path4 = new Vector3[]
	{
		new Vector3(-271.2849f, 2.713909f, 0f),
		new Vector3(-168.3278f, -5.583066f, 0f),
		new Vector3(-102.0746f, -92.37119f, 0f),
		new Vector3(94.53321f, -86.04375f, 0f),
		new Vector3(103.0912f, 5.110401f, 0f),
		new Vector3(-90.17975f, 19.20536f, 0f),
		new Vector3(-84.53211f, 119.359f, 0f),
		new Vector3(83.03378f, 113.5319f, 0f),
		new Vector3(161.1962f, 18.0705f, 0f),
		new Vector3(236.9494f, 13.9626f, 0f)
	};
	
	/// <summary>
	/// Visits plane_path4's points in reverse order, but four middle points use y 90 or -75.70934
	/// instead of plane_path4's values, so this route is not an exact reverse of it.
	/// </summary>
	public static Vector3[] plane_path8 = new Vector3[]
	{
		new Vector3(236.9494f, 13.9626f, 0f),
		new Vector3(161.1962f, 18.0705f, 0f),
		new Vector3(83.03378f, 90f, 0f),
		new Vector3(-84.53211f, 90f, 0f),
		new Vector3(-90.17975f, 19.20536f, 0f),
		new Vector3(103.0912f, 5.110401f, 0f),
		new Vector3(94.53321f, -75.70934f, 0f),
		new Vector3(-102.0746f, -75.70934f, 0f),
		new Vector3(-168.3278f, -5.583066f, 0f),
		new Vector3(-271.2849f, 2.713909f, 0f)
	};
	
	/// <summary>
	/// Four rows, each a two-point straight run from [row, 0] to [row, 1]; the four runs are
	/// roughly parallel, from upper right to lower left, and offset sideways from one another.
	/// </summary>
	public static Vector3[,] tank_path1 = new Vector3[,]
	{
		{
			new Vector3(96.03568f, 129.4005f, 0f),
			new Vector3(-64.63005f, -143.6293f, 0f)
		},
		{
			new Vector3(12.65398f, 174.5985f, 0f),
			new Vector3(-140.2872f, -73.2349f, 0f)
		},
		{
			new Vector3(142.0278f, 106.5419f, 0f),
			new Vector3(-29.19325f, -186.667f, 0f)
		},
		{
			new Vector3(50.4132f, 148.459f, 0f),
			new Vector3(-102.4597f, -98.51877f, 0f)
		}
	};
	
	/// <summary>
	/// tank_path1 with the start and end swapped in every row.
	/// </summary>
	public static Vector3[,] tank_path5 = new Vector3[,]
	{
		{
			new Vector3(-64.63005f, -143.6293f, 0f),
			new Vector3(96.03568f, 129.4005f, 0f)
		},
		{
			new Vector3(-140.2872f, -73.2349f, 0f),
			new Vector3(12.65398f, 174.5985f, 0f)
		},
		{
			new Vector3(-29.19325f, -186.667f, 0f),
			new Vector3(142.0278f, 106.5419f, 0f)
		},
		{
			new Vector3(-102.4597f, -98.51877f, 0f),
			new Vector3(50.4132f, 148.459f, 0f)
		}
	};
	
	/// <summary>
	/// Four vertical runs from y 140 down to y -140, at x 30, -90, -30 and 90.
	/// </summary>
	public static Vector3[,] tank_path2 = new Vector3[,]
	{
		{
			new Vector3(30f, 140f, 0f),
			new Vector3(30f, -140f, 0f)
		},
		{
			new Vector3(-90f, 140f, 0f),
			new Vector3(-90f, -140f, 0f)
		},
		{
			new Vector3(-30f, 140f, 0f),
			new Vector3(-30f, -140f, 0f)
		},
		{
			new Vector3(90f, 140f, 0f),
			new Vector3(90f, -140f, 0f)
		}
	};
	
	/// <summary>
	/// tank_path2 with each run reversed, so all four move upward.
	/// </summary>
	public static Vector3[,] tank_path6 = new Vector3[,]
	{
		{
			new Vector3(30f, -140f, 0f),
			new Vector3(30f, 140f, 0f)
		},
		{
			new Vector3(-90f, -140f, 0f),
			new Vector3(-90f, 140f, 0f)
		},
		{
			new Vector3(-30f, -140f, 0f),
			new Vector3(-30f, 140f, 0f)
		},
		{
			new Vector3(90f, -140f, 0f),
			new Vector3(90f, 140f, 0f)
		}
	};
	
	/// <summary>
	/// Four roughly parallel diagonal runs from upper left to lower right.
	/// </summary>
	public static Vector3[,] tank_path3 = new Vector3[,]
	{
		{
			new Vector3(-101.6211f, 127.3967f, 0f),
			new Vector3(77.46307f, -153.6483f, 0f)
		},
		{
			new Vector3(-17.83756f, 172.5984f, 0f),
			new Vector3(146.9692f, -83.2541f, 0f)
		},
		{
			new Vector3(-151.1521f, 102.5353f, 0f),
			new Vector3(25.5317f, -174.6446f, 0f)
		},
		{
			new Vector3(-67.72453f, 164.491f, 0f),
			new Vector3(107.2396f, -102.5263f, 0f)
		}
	};
	
	/// <summary>
	/// tank_path3 with the start and end swapped in every row.
	/// </summary>
	public static Vector3[,] tank_path7 = new Vector3[,]
	{
		{
			new Vector3(77.46307f, -153.6483f, 0f),
			new Vector3(-101.6211f, 127.3967f, 0f)
		},
		{
			new Vector3(146.9692f, -83.2541f, 0f),
			new Vector3(-17.83756f, 172.5984f, 0f)
		},
		{
			new Vector3(25.5317f, -174.6446f, 0f),
			new Vector3(-151.1521f, 102.5353f, 0f)
		},
		{
			new Vector3(107.2396f, -102.5263f, 0f),
			new Vector3(-67.72453f, 164.491f, 0f)
		}
	};
	
	/// <summary>
	/// Four horizontal runs from x -140 to x 140, at y 30, -30, 90 and -90.
	/// </summary>
	public static Vector3[,] tank_path4 = new Vector3[,]
	{
		{
			new Vector3(-140f, 30f, 0f),
			new Vector3(140f, 30f, 0f)
		},
		{
			new Vector3(-140f, -30f, 0f),
			new Vector3(140f, -30f, 0f)
		},
		{
			new Vector3(-140f, 90f, 0f),
			new Vector3(140f, 90f, 0f)
		},
		{
			new Vector3(-140f, -90f, 0f),
			new Vector3(140f, -90f, 0f)
		}
	};
	
	/// <summary>
	/// tank_path4 runs reversed, so all four go right to left.
	/// </summary>
	public static Vector3[,] tank_path8 = new Vector3[,]
	{
		{
			new Vector3(140f, 30f, 0f),
			new Vector3(-140f, 30f, 0f)
		},
		{
			new Vector3(140f, -30f, 0f),
			new Vector3(-140f, -30f, 0f)
		},
		{
			new Vector3(140f, 90f, 0f),
			new Vector3(-140f, 90f, 0f)
		},
		{
			new Vector3(140f, -90f, 0f),
			new Vector3(-140f, -90f, 0f)
		}
	};
		
	/// <summary>
	/// Four corners of a diamond 600 units wide and 400 tall around the origin, visited top, left,
	/// bottom, right.
	/// </summary>
	public static Vector3[] ufo_path1 = new Vector3[]
	{
		new Vector3(0, 200f, 0f),
	    new Vector3(-300f, 0f, 0f),
		new Vector3(0, -200f, 0f),
	    new Vector3(300f, 0f, 0f),
	};
	
	/// <summary>
	/// Same diamond visited top, right, bottom, left, turning the opposite way from ufo_path1.
	/// </summary>
	public static Vector3[] ufo_path2 = new Vector3[]
	{
		new Vector3(0, 200f, 0f),
	    new Vector3( 300f, 0f, 0f),
		new Vector3(0, -200f, 0f),
	    new Vector3(-300f, 0f, 0f),
	};
	
	/// <summary>
	/// Same diamond, starting at the bottom and going right, then top, then left.
	/// </summary>
	public static Vector3[] ufo_path3 = new Vector3[]
	{
	    new Vector3(0, -200f, 0f),
		new Vector3( 300f, 0f, 0f),
		new Vector3(0, 200f, 0f),
	    new Vector3(-300f, 0f, 0f),
	};
	
	/// <summary>
	/// Same diamond, starting at the bottom and going left, which mirrors ufo_path3.
	/// </summary>
	public static Vector3[] ufo_path4 = new Vector3[]
	{
	    new Vector3(0, -200f, 0f),
		new Vector3(-300f, 0f, 0f),
		new Vector3(0, 200f, 0f),
	    new Vector3(300f, 0f, 0f),
	};
	
	/// <summary>
	/// Eight positions spread around the origin, each between about 230 and 310 units from it.
	/// </summary>
	public static Vector3[] mine_pos = new Vector3[]
	{
		new Vector3(212.7614f, 215.8653f, 0f),
		new Vector3(2.601165f, 247.5876f, 0f),
		new Vector3(-175.8459f, 148.446f, 0f),
		new Vector3(-298.7759f, -2.266799f, 0f),
		new Vector3(-223.431f, -212.4203f, 0f),
		new Vector3(10.52655f, -244.1499f, 0f),
		new Vector3(200.8653f, -152.9401f, 0f),
		new Vector3(300f, 29.48134f, 0f)
	};
	
	/// <summary>
	/// Four positions, one in each quadrant.
	/// </summary>
	public static Vector3[] tool_pos = new Vector3[]
	{
		new Vector3(161.2108f, 247.5884f, 0f),
		new Vector3(-152.0549f, 211.8977f, 0f),
		new Vector3(-163.9511f, -220.3559f, 0f),
		new Vector3(125.5223f, -184.6639f, 0f)
	};
	
	/// <summary>
	/// The first eight step counterclockwise around the origin in 45-degree turns, starting upper
	/// right, at distance 700 on the axes and about 707 (500 times root 2) on the diagonals; the
	/// ninth, (180, 250), lies inside that ring.
	/// </summary>
	public static Vector3[] enemy_factory_pos = new Vector3[]
	{	
		new Vector3(500f, 500f, 0f),
		new Vector3(0, 700f, 0f),
		new Vector3(-500f, 500f, 0f),
		new Vector3(-700f, 0f, 0f),
		new Vector3(-500f, -500f, 0f),
		new Vector3(0, -700f, 0f),
		new Vector3(500f, -500f, 0f),
		new Vector3(700f, 0f, 0f),
		new Vector3(180f, 250f, 0f)
	};

	// Use this for initialization
	void Start() 
	{
	
	}
	
	/// <summary>
	/// Unity calls this in the editor to draw gizmos, so the transforms in path are shown as a line
	/// in the Scene view.
	/// </summary>
	void OnDrawGizmos()
	{
		iTween.DrawPath(this.path);
	}
}
