/*
 * BootFixture boots the game once per test class and records what it sees in fields while it
 * boots, because the sign-in refusal is lifted partway through. The order is: reset the player,
 * capture the log, start the server refusing sign-in, register and load the start scene, run
 * frames until InitialLoadingCompleteEvent fires, take a snapshot of the state, lift the refusal,
 * then run frames until the player is logged in. The tests only read these fields, except the
 * energy test, which changes the booted player's live energy.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using GameServerStandIn;
using Host;
using TalriTec.EventModel;
using UnityEngine;
using Xunit;
using Zallanex.Events;
using Zallanex.Infrastructure;
using Zallanex.Services;
using Zallanex.ViewModels;
using Zallanex.ViewModels.World;

namespace Game.Tests
{
    // Boots the start scene once, as the host does, against the server stand-in, which first refuses the sign-in.
    public sealed class BootFixture : IDisposable
    {
        public readonly List<string> Log = new List<string>();
        public bool LoadingComplete, LoggedInWhileRefused, LoggedInLater;
        public PlayfieldStateType? FirstState;
        public bool SplashVisible = true;

        readonly GameServer server_;

        public BootFixture()
        {
            UnityPlayer.Reset();
            UnityPlayer.RunFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            Application.RegisterLogCallbackThreaded((condition, stack, type) => { lock (Log) Log.Add(condition); });
            server_ = GameServer.Start();
            server_.RefuseSignIn = true;

            Host.Scenes.Register();
            UnityPlayer.LoadScene("_SceneStart");
            // The subscription is made before any frame runs, so the completion event raised
            // during Run is not missed.
            NiftyInsert.Get<IEventAggregator>().GetEvent<InitialLoadingCompleteEvent>().Subscribe(() => LoadingComplete = true);
            Run(() => LoadingComplete, 30);

            var playfield = NiftyInsert.Get<Playfield>();
            // A null State leaves FirstState null, which the state assertion then rejects.
            FirstState = playfield.State == null ? (PlayfieldStateType?)null : playfield.State.Type;
            SplashVisible = ((SplashScreenViewModel)NiftyInsert.Get<ISplashScreen>()).Visible;
            var auth = (AuthenticationService)NiftyInsert.Get<IAuthentication>();
            // This is read while the server still refuses, before the refusal is lifted below.
            LoggedInWhileRefused = auth.IsLoggedIn;

            server_.RefuseSignIn = false;
            Run(() => auth.IsLoggedIn, 30);
            LoggedInLater = auth.IsLoggedIn;
        }

        /// <summary>
        /// Each call waits up to the given number of seconds and returns quietly on timeout. The
        /// tests then see false in the recorded flags.
        /// </summary>
        static void Run(Func<bool> until, int seconds)
        {
            var clock = Stopwatch.StartNew();
            while (!until() && clock.Elapsed.TotalSeconds < seconds)
            {
                UnityPlayer.RunFrame(0.1f);
                Thread.Sleep(5);
            }
        }

        public void Dispose()
        {
            UnityPlayer.Quit();
            server_.Dispose();
            // Reset after Quit, so the next class that boots starts from a clean player.
            UnityPlayer.Reset();
        }
    }

    public class BootTests : IClassFixture<BootFixture>
    {
        readonly BootFixture boot_;

        public BootTests(BootFixture boot)
        {
            boot_ = boot;
        }

        [Fact]
        public void StartSceneReachesThePlayersFlatAndHidesTheSplash()
        {
            Assert.True(boot_.LoadingComplete);
            Assert.Equal(PlayfieldStateType.IsometricRoom, boot_.FirstState);
            Assert.False(boot_.SplashVisible);
        }

        [Fact]
        public void RefusedSignInIsLoggedAndRetriedUntilTheServerAccepts()
        {
            Assert.False(boot_.LoggedInWhileRefused);
            lock (boot_.Log)
            {
                // Log is appended from logging threads, so it is locked while it is searched.
                Assert.Contains(boot_.Log, line => line.StartsWith("[auth] "));
            }
            Assert.True(boot_.LoggedInLater);
        }

        // The booted game's player: the energy comes back a point a recovery time (k * home^log seconds), never past the home.
        [Fact]
        public void EnergyRecoversOnePointAfterItsRecoveryTimeAndNeverPastTheHome()
        {
            var player = NiftyInsert.Get<IGameLogic>().CurrentPlayerCharacter;
            var energy = player.GetStatistic("energy");
            Assert.Equal(10, player.GetStatistic("home").Value);
            energy.Value = 8;
            var tick = player.EnergyRecoverer.GetTimeUntilTickEnergy();
            // With home 10 this is 1282.481 × 10^-0.63093, about 1282.481 × 0.234, which is
            // roughly 300 seconds, checked to one decimal place.
            Assert.Equal(1282.481 * Math.Pow(10, -0.63093), tick, 1);
            // One second short of the tick, so energy stays at 8.
            player.EnergyRecoverer.Update(tick - 1);
            Assert.Equal(8, energy.Value);
            // The extra 1.01 s passes the tick, so exactly one point is added, giving 9.
            player.EnergyRecoverer.Update(1.01f);
            Assert.Equal(9, energy.Value);
            // Together these updates cover about seven ticks, far more than needed, yet energy
            // stops at home's 10.
            player.EnergyRecoverer.Update(tick);
            player.EnergyRecoverer.Update(tick * 3);
            player.EnergyRecoverer.Update(tick * 3);
            Assert.Equal(10, energy.Value);
        }
    }
}
