/*
 * JsTree attributes publish ActorSays under the script name actorSays in impact.
 */
using TalriTec.JsTree;
using UnityEngine;

[JsTreeClass("impact")]
public interface ITalkable
{
  [JsTreeMethod("actorSays")]
  void ActorSays(string speech);
}
