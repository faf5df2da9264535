/*
 * Exposes setting and adding stat attributes to JsTree scripts as setAttr and addAttr, with double
 * amounts.
 */
using TalriTec.JsTree;

namespace Zallanex.DataLayer.JsTree
{
  [JsTreeClass("impact")]
  public interface IStatsOrigin
  {
    [JsTreeMethod("setAttr")]
    void SetAttribute(string statCode, double amount);

    [JsTreeMethod("addAttr")]
    void AddAttribute(string statCode, double amount);
  }
}
