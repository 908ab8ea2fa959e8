/*
 * Static helpers for game math: an evenly weighted random integer, an inclusive range test, a list
 * of ascending indices and a point on a smooth curve through four control points. None keep state
 * between calls.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ZenvoRix {
   /**
    * A collection of math methods.
    */
   public class Mathf2 {
        public Mathf2()
        {
        }

	    /// <summary>
	    /// Returns min to max inclusive, each equally likely: with min 2 and max 5, a 0..1000 draw
	    /// scales to 0..4 and is floored to 0..3 (a draw of exactly 1000 stays at 3).
	    /// </summary>
	    public static int BetterRandomInt( int min, int max ){
            int range = max - min;
            float draw = Random.Range( 0f, 1000f );
            float scaledDraw = draw * (range + 1) / 1000;      
            return (int)( min + Mathf.Min(range, (int)scaledDraw) );
        }

	    /// <summary>
	    /// Both ends count; if a exceeds b, nothing passes.
	    /// </summary>
	    public static bool Between( float val, float a, float b )
		{
			return val >= a && val <= b ;
		}
	
		/// <summary>
		/// Gives 0 up to amount minus 1 in order, so 3 gives 0, 1, 2; zero or a negative amount
		/// gives an empty list.
		/// </summary>
		public static List<int> createNumberList( int amount ){
			List<int> list = new List<int>();
			
			for( int i =0; i< amount;i++){
				list.Add( i );	
			}
			return list;
	}
	
        /// <summary>
        /// Catmull-Rom form: t of 0 returns p1 and t of 1 returns p2, with p0 and p3 shaping the
        /// bend.
        /// </summary>
        static public Vector2 GetSplinePoint(Vector2 p0, Vector2 p1, Vector2 p2, Vector2 p3, float t)
        {
            float t2 = t * t;
            float t3 = t2 * t;
            return new Vector2(
                0.5f * (
                    2.0f * p1.x +
                    (-p0.x + p2.x) * t +
                    (2.0f * p0.x - 5.0f * p1.x + 4 * p2.x - p3.x) * t2 +
                    (-p0.x + 3.0f * p1.x - 3.0f * p2.x + p3.x) * t3
                ),
                0.5f * (
                    2.0f * p1.y +
                    (-p0.y + p2.y) * t +
                    (2.0f * p0.y - 5.0f * p1.y + 4 * p2.y - p3.y) * t2 +
                    (-p0.y + 3.0f * p1.y - 3.0f * p2.y + p3.y) * t3
                )
            );
        }

	    class Range {
		    public Vector2 start;
		    public Vector2 end;
		
		    public Range(Vector2 _start, Vector2 _end) {
			    start = _start;
			    end = _end;
		    }
	    }
    }
}
