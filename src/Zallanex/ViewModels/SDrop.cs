/*
 * An internal pair of a stat code and an amount for a single drop.
 */
namespace Zallanex.ViewModels
{
  internal struct SDrop
  {
    public string m_strStatCode;
    public int m_iAmount;
  }
}
