/// <summary>
/// Native ad slots, by the index NativeAdsManager takes.
/// </summary>
public enum NativeAndsPlacment
{
    BATTLE_END = NativeAdsManager.BattleEndFbAd,
}
