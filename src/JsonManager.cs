using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the language table and the configuration tables, read from the JSON files under
/// Resources/Config and Resources/Language the first time Instance is used.
/// </summary>
public class JsonManager
{
	private static JsonManager instance;

	public static JsonManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new JsonManager();
			}
			return instance;
		}
	}

	/// <summary>
	/// Language used when the saved one has no table.
	/// </summary>
	private const string DefaultLanguage = "English";

	/// <summary>
	/// The texts of the current language, by index.
	/// </summary>
	public Dictionary<int, string> languageConfigure;

	public CuesShopConfigure cuesShopConfigure;

	public List<CoinsShopConfigure> coinsShopConfigure;

	public List<CashShopConfigure> cashShopConfigure;

	/// <summary>
	/// Indexed by VIP level - 1.
	/// </summary>
	public List<VIPConfigure> vipConfigure;

	public List<TechnologyConfigure> technologyConfigure;

	public List<SingleRoomUIInfoConfigure> singleRoomConfigure8Ball;

	public List<SingleRoomUIInfoConfigure> singleRoomConfigure9Ball;

	public List<SingleRoomUIInfoConfigure> singleRoomConfigureSnooker;

	public List<AchievementConfigure> achievementConfigure;

	public List<ActivityGiftConfigure> activityGiftConfigure;

	public List<SlotsConfigure> slotsConfigure;

	public List<RankConfigure> rankConfigure;

	public List<ShopTreasureConfigure> shopTreasureConfigure;

	public List<Main2DMenuConfigure> main2DMenuConfigure;

	/// <summary>
	/// Every cue, read by findCueByID.
	/// </summary>
	public List<CueConfigure> cueConfigure;

	private JsonManager()
	{
		// The language saved by the settings screen, or the default one on a first start.
		ChangeLanguage(PlayerPrefs.GetString("Languages"));

		cueConfigure = LoadList<CueConfigure>("CueConfigure");
		cuesShopConfigure = JsonUtility.FromJson<CuesShopConfigure>(LoadText("CuesShopConfigure"));
		coinsShopConfigure = LoadList<CoinsShopConfigure>("CoinsShopConfigure");
		cashShopConfigure = LoadList<CashShopConfigure>("CashShopConfigure");
		vipConfigure = LoadList<VIPConfigure>("VIPConfigure");
		technologyConfigure = LoadList<TechnologyConfigure>("TechnologyConfigure");
		singleRoomConfigure8Ball = LoadList<SingleRoomUIInfoConfigure>("SingleRoomConfigure8Ball");
		singleRoomConfigure9Ball = LoadList<SingleRoomUIInfoConfigure>("SingleRoomConfigure9Ball");
		singleRoomConfigureSnooker = LoadList<SingleRoomUIInfoConfigure>("SingleRoomConfigureSnooker");
		achievementConfigure = LoadList<AchievementConfigure>("AchievementConfigure");
		activityGiftConfigure = LoadList<ActivityGiftConfigure>("ActivityGiftConfigure");
		slotsConfigure = LoadList<SlotsConfigure>("SlotsConfigure");
		rankConfigure = LoadList<RankConfigure>("RankConfigure");
		shopTreasureConfigure = LoadList<ShopTreasureConfigure>("ShopTreasureConfigure");
		main2DMenuConfigure = LoadList<Main2DMenuConfigure>("Main2DMenuConfigure");
	}

	/// <summary>
	/// Swaps in the language table named after the language, for example "English". A language with
	/// no table falls back to the default one.
	/// </summary>
	public void ChangeLanguage(string language)
	{
		TextAsset text = null;
		if (!string.IsNullOrEmpty(language))
		{
			text = Resources.Load<TextAsset>("Language/" + language);
		}
		if (text == null)
		{
			text = Resources.Load<TextAsset>("Language/" + DefaultLanguage);
		}
		languageConfigure = JsonUtility.FromJson<Dictionary<int, string>>(text.text);
	}

	/// <summary>
	/// The cue with this id, or null if the table has none.
	/// </summary>
	public CueConfigure findCueByID(int id)
	{
		for (int i = 0; i < cueConfigure.Count; i++)
		{
			if (cueConfigure[i].ID == id)
			{
				return cueConfigure[i];
			}
		}
		return null;
	}

	/// <summary>
	/// A cue attribute as the ten cells of its bar: a '1' for each point and a '0' for each missing
	/// one. Values are clamped to 0..10, so 3 gives "1110000000".
	/// </summary>
	public string GetAttributeStr(int value)
	{
		if (value > 10)
		{
			value = 10;
		}
		if (value < 0)
		{
			value = 0;
		}
		return new string('1', value) + new string('0', 10 - value);
	}

	/// <summary>
	/// Reads a JSON array of objects into a list.
	/// </summary>
	public List<T> getJsonArray<T>(string json)
	{
		return JsonUtility.FromJson<List<T>>(json);
	}

	private List<T> LoadList<T>(string name)
	{
		return getJsonArray<T>(LoadText(name));
	}

	private string LoadText(string name)
	{
		return Resources.Load<TextAsset>("Config/" + name).text;
	}
}
