/*
 * Central view state: a load-screen call and the hero view. It also holds Locked, BackgroundLocked
 * and ForegroundLocked flags, render toggles for the background and foreground, the screen
 * resolution, and the current playfield state.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;


using Zallanex.ViewModels.World;

namespace Zallanex.Infrastructure
{
  public interface IInteractivityService
  {
    void ShowLoadScreen();

    IHeroView Hero { get; }

    Boolean Locked { get; set; }

    Boolean BackgroundLocked { get; set; }

    Boolean ForegroundLocked { get; set; }

    Boolean RenderBackground { get; set; }

    Boolean RenderForeground { get; set; }

    Vector2 Resolution { get; }

    IPlayfieldState PlayfieldState { get; }
  }
}
