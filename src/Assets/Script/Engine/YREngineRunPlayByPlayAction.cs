/*
 * Holds one play-by-play action, made of its time offset, type code, up to three text parameters
 * and a score, and converts it to and from a ':'-separated string. export writes the time with one
 * decimal and the type, then only the parameters that are not empty and the score only when it is
 * positive; import reads the fields back by position.
 */
using System.Collections.Generic;

public class YREngineRunPlayByPlayAction
{
	protected float __dt;
	protected int __type;
	protected int __score;

	protected string __p1 = string.Empty;
	protected string __p2 = string.Empty;
	protected string __p3 = string.Empty;

	public YREngineRunPlayByPlayAction()
	{
	}
	public YREngineRunPlayByPlayAction( float _dt, int _type, string _p1 = "", string _p2 = "", string _p3 = "", int _score=0 )
	{
		__dt = _dt;
		__type = _type;
		__score = _score;
		__p1 = _p1;
		__p2 = _p2;
		__p3 = _p3;
	}

	public float getTimestamp()
	{
		return __dt;
	}

	public int getType()
	{
		return __type;
	}

	public int getScore()
	{
		return __score;
	}

	public string getP1()
	{
		return __p1;
	}
	public string getP2()
	{
		return __p2;
	}
	public string getP3()
	{
		return __p3;
	}

	public string export()
	{
		List<string> tmp = new List<string>();

		tmp.Add( __dt.ToString( "0.0" ) );
		tmp.Add( __type.ToString() );

		if ( !string.IsNullOrEmpty( __p1 ) )
		{
			tmp.Add( __p1 );
		}
		if ( !string.IsNullOrEmpty( __p2 ) )
		{
			tmp.Add( __p2 );
		}
		if ( !string.IsNullOrEmpty( __p3 ) )
		{
			tmp.Add( __p3 );
		}
		if ( __score > 0 )
		{
			tmp.Add( __score.ToString() );
		}

		return ISString.Serialize( tmp, ':' );
	}

	public bool import( string _str )
	{
		// Accepts 2 to 6 fields: "1.5:4:cutback:2:1:300" gives dt 1.5, type 4, P1 "cutback", P2
		// "2", P3 "1" and score 300.
		List<string> data = ISString.DeserializeList( _str, ':' );
		if ( data.Count < 2 )
		{
			return false;
		}
		if ( data.Count > 6 )
		{
			return false;
		}

		__dt = ISString.ParseFloat( data[0], 0f );
		__type = ISString.ParseInt( data[1], 0 );
		// The type must be one of the 1 to 5 TYPE_ codes; on rejection dt and type have already
		// been overwritten, so the object should not be reused.
		if ( __type < 1 || __type > 5 )
		{
			return false;
		}

		// Slots that are not present are reset to empty or 0, so a reused object never keeps old
		// parameters.
		if ( data.Count >= 3 )
		{
			__p1 = data[2];
		}
		else
		{
			__p1 = string.Empty;
		}

		if ( data.Count >= 4 )
		{
			__p2 = data[3];
		}
		else
		{
			__p2 = string.Empty;
		}

		if ( data.Count >= 5 )
		{
			__p3 = data[4];
		}
		else
		{
			__p3 = string.Empty;
		}

		if ( data.Count >= 6 )
		{
			__score = ISString.ParseInt( data[5], 0 );
		}
		else
		{
			__score = 0;
		}

		return true;
	}
}
