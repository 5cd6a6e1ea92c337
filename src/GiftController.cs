using System.Collections.Generic;

// The gift (talent) table and the levels the player has learned (gift id -> level).
public class GiftController
{
	[System.NonSerialized]
	public List<Gift> gifts;
	public Dictionary<int, int> learnedGift = new Dictionary<int, int>();

	public GiftController()
	{
		gifts = DungeonsController.LoadTable<Gift>("gift");
	}

	public int getGiftLevel(int id)
	{
		int lv;
		learnedGift.TryGetValue(id, out lv);
		return lv;
	}

	// the points put into the learned gifts
	public int getTotalGiftPoint()
	{
		int total = 0;
		foreach (Gift g in gifts)
			total += getGiftLevel(g.id) * g.point;
		return total;
	}

	// true when some gift is learned to at least this level
	public bool checkIfLearn(int lv)
	{
		foreach (int l in learnedGift.Values)
			if (l >= lv)
				return true;
		return false;
	}
}
