using Zallanex.DataLayer.Amf;

using System;


namespace Zallanex.Infrastructure
{
  using Interlace.Amf;

  using System;
  using System.Collections.Generic;
  using System.Linq;

  using Microsoft.Win32;

  using Zallanex.DataLayer.GeneratedAmf;
  using Zallanex.Models;

  using UnityEngine;

  public interface IGameLogic
  {
    /// <summary>
    /// Check this before GetPlayerCharacter when an actor may have no character.
    /// </summary>
    Boolean HasPlayerCharacter(Int32 actorId);

    // Is available even if this model is not initialized.
    // Returns a value from one of the types according to the type defined in actor - see Actors.TypeEnum
    PlayerCharacter GetPlayerCharacter(Int32 actorId);

    PlayerCharacter CurrentPlayerCharacter { get; set; }

    GameStatistic GetStatistic(String statCode);

    Boolean HasActiveStatistic(String statCode);

    /// <summary>Request game to pause completely. When game goes to pause, 
    /// the pausing signal cannot be emmited again before signal unpause was met.
    /// </summary>
    void GamePaused();

    /// <summary>Request game to start after requested pause.
    /// When game goes to pause, 
    /// the pausing signal cannot be emmited again before signal unpause was met.</summary>
    void GameUnpaused();
    void Update();
    
    /// <summary>
    /// The bool reports whether any work exists; firstWork is an out parameter, so it is assigned
    /// even when false is returned.
    /// </summary>
    Boolean IsAnyWorkAvalibleForObject(RoomVisuals roomVisual, out Works firstWork);
    
    /// <summary>
    /// The same query, keyed by room visual id instead of the RoomVisuals object.
    /// </summary>
    Boolean IsAnyWorkAvalibleForObject(Int32 roomVisualId, out Works firstWork);

    Boolean IsAnyQuestAvalibleForNpc(Npcs npc);

    Boolean IsAnyQuestAvalibleForNpc(Int32 npcId);

    Boolean IsQuestActive(Int32 questId);

    Boolean IsQuestComplete(Int32 questId);

    Boolean IsQuestOnCooldown(Int32 questId);

    void AddBuff(Int32 buffId);

    void RemoveBuff(Int32 buffId);

    void StartQuest(Int32 questId);

    Single GetBuffTimeLeft(Int32 id);

    /// <summary>
    /// Star experience is returned as a whole-number percentage.
    /// </summary>
    Int32 GetPercentStarExp();

    StarLevels GetStarLevel();

    StarLevels GetNextStarLevel();

    /// <summary>
    /// Keyed by Int32 buff id.
    /// </summary>
    Dictionary<Int32, BuffModel> GetBuffs();

    Single GetTimeUntilMaximumEnergy();

    Single GetEnergyTimeLeft();
  }
}
