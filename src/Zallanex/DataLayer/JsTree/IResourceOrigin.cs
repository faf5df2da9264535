/*
 * Exposes spending a resource and dropping loot to JsTree scripts as consumeRes and dropLoot. Each
 * takes a stat code and an int amount.
 */
using TalriTec.JsTree;

namespace Zallanex.DataLayer.JsTree
{
  [JsTreeClass("impact")]
  public interface IResourceOrigin
  {
    [JsTreeMethod("consumeRes")]
    void SpendResource(string statCode, int amount);

    [JsTreeMethod("dropLoot")]
    void DropLoot(string statCode, int amount);
  }
}
