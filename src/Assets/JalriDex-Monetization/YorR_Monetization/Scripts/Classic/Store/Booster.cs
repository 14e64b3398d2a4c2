//! A booster bought with YRC before a run: boost_tube(_max) multiplies the tube score, boost_trick(_max) the trick score
public class Booster
{
	public string BoosterId;
	public int Price;
	public float Value;

	public Booster(string _boosterId, int _price, float _value)
	{
		BoosterId = _boosterId;
		Price = _price;
		Value = _value;
	}

	public bool IsTube() { return BoosterId.StartsWith("boost_tube"); }
	public bool IsTrick() { return BoosterId.StartsWith("boost_trick"); }
}
