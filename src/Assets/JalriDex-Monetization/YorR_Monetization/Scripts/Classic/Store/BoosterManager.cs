/*
 * The four boosters on offer and the player's selection, whose summed price is added to the price
 * of the next run.
 */
using System.Collections.Generic;

//! The boosters on offer and the player's current selection
public static class BoosterManager
{
	public static readonly List<Booster> Boosters = new List<Booster>
	{
		new Booster("boost_tube", 50, 1.5f), new Booster("boost_tube_max", 100, 2f),
		new Booster("boost_trick", 50, 1.5f), new Booster("boost_trick_max", 100, 2f)
	};

	public static List<Booster> CurrentlySelectedBoosters = new List<Booster>();

	public static int GetBoosterSelectionTotalPrice()
	{
		int total = 0;
		// An empty selection totals 0, and tube plus trick max totals 150.
		foreach (Booster b in CurrentlySelectedBoosters) total += b.Price;
		return total;
	}
}
