/// <summary>
/// Item status from unlock through downloading to ready, numbered 0 to 2.
/// </summary>
public enum PremiumItemStatus
{
  ItemUnlock = 0,
  ItemDownloading = 1,
  ItemReady = 2,
}
