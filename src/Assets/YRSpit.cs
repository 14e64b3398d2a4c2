/*
 * Stores one spit's position, power, length and direction, and supplies a comparer that orders
 * spits by y.
 */
using System.Collections.Generic;

public class YRSpit {
	
	public static int GOING_LEFT = 1;
	public static int GOING_RIGHT = -1;
	
	public float x;
	public float y;
	public float power;
	public float length;
	public float dt;
	public int direction;
	
	public YRSpit(float _x, float _y, float _power, int _direction) {
		x = _x;
		y = _y;
		power = _power;
		// Every spit starts with length 1, and direction is stored unchecked, so values other than
		// GOING_LEFT or GOING_RIGHT pass through.
		length = 1;
		direction = _direction;
	}
	
	public string toString() {
		return "X="+x+ " / Y="+y+" / POWER="+power+" / LENGTH="+length+ " / DIRECTION=" +direction;
	}
}

///<summary>
///This algorithm sort the spits by "y" attribute, highest first
///</summary>
public class YRSpitComparer : IComparer<YRSpit> {
   
    public int Compare(YRSpit x, YRSpit y)
    {
        YRSpit p1 = x;
		YRSpit p2 = y;
		
		// Returning 1 when x is lower puts higher y first, so 5 sorts before 3. A null argument
		// throws when y is read.
		if(p1.y < p2.y){
       		return 1; 
		}
		else if ( p1.y > p2.y ){
			return -1;
		}
        return 0;
	}
    }
