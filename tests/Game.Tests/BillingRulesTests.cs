using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using GameServerStandIn;
using Interlace.Amf;
using Ninject;
using TalriTec.EventModel;
using TalriTec.EventModelUtils;
using UnityEngine;
using Xunit;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Infrastructure;
using Zallanex.Models;
using Zallanex.Services;

namespace Game.Tests
{
    // What PaymentHandler and PaymentValidationService do with a purchase the store reported paid, against
    // a server stand-in in this process whose payment.php answers what the test sets. Only these two classes are built,
    // with small fakes of what they take (no game is booted); their queue of payments is their own.
    public class BillingRulesTests
    {
        // IGameLogic as the handler uses it: the player's coins.
        public class Logic : DispatchProxy
        {
            public GameStatistic Coins;

            protected override object Invoke(MethodInfo method, object[] args)
            {
                // Any IGameLogic call other than GetStatistic("coin") fails the assertion inside
                // the proxy, so the test fails if the handler touches more of the game logic.
                Assert.Equal("GetStatistic", method.Name);
                Assert.Equal("coin", args[0]);
                return Coins;
            }
        }

        // A shop of one position, coins_100 (100 coins), and the pending payments of one save.
        sealed class Shop : IDisposable
        {
            /// <summary>
            /// The ports are fixed, and DataUrl below must name the first one, so only one Shop can
            /// be open at a time.
            /// </summary>
            public readonly GameServer Server = GameServer.Start(47622, 47623);
            public readonly ServiceRulesTests.Save Save = new ServiceRulesTests.Save();
            public readonly List<string> Log = new List<string>();
            public readonly PaymentHandler Handler;
            public readonly GameStatistic Coins;
            public int Validated, Rejected;

            public Shop(long status)
            {
                Server.PaymentStatus = status;
                // Each Shop gets a new run folder, so files saved by one test are never read by
                // another.
                UnityPlayer.RunFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
                // The callback can be called from web request threads, so Log is locked here and
                // in Count.
                Application.RegisterLogCallbackThreaded((text, stack, type) => { lock (Log) Log.Add(text); });
                var events = new EventAggregator();
                var kernel = new StandardKernel();
                kernel.Bind<IPersistenceService>().ToConstant(Save);
                kernel.Bind<IEventAggregator>().ToConstant(events);
                // This static container is set before the handler and service are built, so
                // anything that resolves these two services through NiftyInsert gets this test's
                // save and aggregator.
                NiftyInsert.Container = kernel;

                var coin = new Stats(Amf("code", "coin"));
                var position = new PaymentPositions(Amf("bundleId", "coins_100", "amount", 100, "moneyType", 1));
                // The position's money type points at the same coin stat that the Logic proxy
                // hands out. Granting coins_100 therefore moves Coins from 150 to 150 + 100 = 250.
                position.MoneyType = new MoneyTypes(Amf("stat", "coin")) { Stat = coin };
                // The constructor is skipped, so only paymentPositions is set on this context and
                // its other fields keep their default values.
                var context = (ZallanexAmfTestDataContext)RuntimeHelpers.GetUninitializedObject(typeof(ZallanexAmfTestDataContext));
                context.paymentPositions = new Dictionary<string, PaymentPositions> { { "coins_100", position } };
                Save.Data.GetPlayerData(1);
                Coins = new GameStatistic(coin, 1) { Value = 150 };
                var logic = DispatchProxy.Create<IGameLogic, Logic>();
                ((Logic)(object)logic).Coins = Coins;

                var config = new ServiceRulesTests.Config { DataUrl = new Uri("http://127.0.0.1:47622/") };
                Handler = new PaymentHandler(events, logic, context, new PaymentValidationService(config, new ServiceRulesTests.SignIn(), Save));
                events.GetEvent<PaymentValidatedEvent>().Subscribe(args => Validated++, true);
                events.GetEvent<PaymentRejectedEvent>().Subscribe(args => Rejected++, true);
            }

            static AmfArray Amf(params object[] pairs)
            {
                var amf = new AmfArray();
                // pairs alternates key and value, and an odd count throws IndexOutOfRangeException
                // at pairs[i + 1].
                for (int i = 0; i < pairs.Length; i += 2)
                {
                    amf[pairs[i]] = pairs[i + 1];
                }
                return amf;
            }

            // Frames of a tenth of a second each, the payments' queue and the web requests running, until the condition
            // holds or the time is over.
            public void Play(Func<bool> until, float seconds)
            {
                var clock = Stopwatch.StartNew();
                // The condition is checked before each frame, and a timeout returns quietly.
                // Callers assert afterwards, so a timeout shows up as a failed assertion rather
                // than an exception.
                while (!until() && clock.Elapsed.TotalSeconds < seconds)
                {
                    UnityPlayer.RunFrame(0.1f);
                    OneSceneOnlyEvent<MainUpdate>.GlobalPublish();
                    Thread.Sleep(20);
                }
            }

            public int Count(string text)
            {
                lock (Log) return Log.Count(line => line.Contains(text));
            }

            public void Dispose()
            {
                Server.Dispose();
            }
        }

        static PaymentInfo Paid(string orderId)
        {
            // All four checked fields are non-empty, and the receipt's orderId matches the order
            // id, so CheckPaymentInfo accepts this payment.
            return new PaymentInfo("coins_100", orderId, "{\"orderId\":\"" + orderId + "\"}", "android", "signature");
        }

        [Fact]
        public void UnvalidatedPaymentStaysPendingAndIsPostedAgain()
        {
            using (var shop = new Shop(0))
            {
                var payment = Paid("GPA.1");
                shop.Handler.PurchaseSuccessful(payment);
                // The payment is stored under its order id as soon as it arrives, before the
                // server has answered.
                Assert.Equal(payment, shop.Save.Data.PaymentsData["GPA.1"]);
                // Two "try later" lines mean the pending payment was posted at least twice.
                shop.Play(() => shop.Count("try later they said") >= 2, 20);
                Assert.True(shop.Count("try later they said") >= 2);
                Assert.Equal(payment, shop.Save.Data.PaymentsData["GPA.1"]);
                Assert.Equal(150, shop.Coins.Value);
                Assert.Equal(0, shop.Validated + shop.Rejected);
            }
        }

        [Fact]
        public void RejectedPaymentIsDroppedRejectedAndNotGranted()
        {
            using (var shop = new Shop(3))
            {
                shop.Handler.PurchaseSuccessful(Paid("GPA.2"));
                shop.Play(() => shop.Rejected > 0, 20);
                // One more second of frames after the first rejection lets a second rejection or a
                // late grant show up before the counts are checked.
                shop.Play(() => false, 1);
                Assert.Equal(1, shop.Rejected);
                Assert.Empty(shop.Save.Data.PaymentsData);
                Assert.Equal(150, shop.Coins.Value);
                Assert.Equal(0, shop.Validated);
            }
        }

        [Theory]
        [InlineData(1)]
        [InlineData(2)]
        public void ValidatedPaymentIsGrantedOnceAndNotRetried(long status)
        {
            using (var shop = new Shop(status))
            {
                shop.Handler.PurchaseSuccessful(Paid("GPA.3"));
                shop.Play(() => shop.Validated > 0, 20);
                shop.Play(() => false, 1);
                Assert.Equal(1, shop.Validated);
                Assert.Equal(250, shop.Coins.Value);
                Assert.Empty(shop.Save.Data.PaymentsData);
                // On the validated path no [OnPaymentResponse] line is written.
                Assert.Equal(0, shop.Count("[OnPaymentResponse]"));
            }
        }

        [Fact]
        public void PaymentWithAMissingFieldOrAnotherPaymentsOrderIdIsRefused()
        {
            using (var shop = new Shop(0))
            {
                // Each of the four calls leaves a different field empty, in order: order id,
                // receipt, platform, then signature. Each one gives one missing-field line.
                shop.Handler.PurchaseSuccessful(new PaymentInfo("coins_100", "", "receipt", "android", "signature"));
                shop.Handler.PurchaseSuccessful(new PaymentInfo("coins_100", "GPA.4", "", "android", "signature"));
                shop.Handler.PurchaseSuccessful(new PaymentInfo("coins_100", "GPA.4", "receipt", "", "signature"));
                shop.Handler.PurchaseSuccessful(new PaymentInfo("coins_100", "GPA.4", "receipt", "android", ""));
                shop.Play(() => false, 1.5f);
                Assert.Equal(4, shop.Count("[CheckPaymentInfo] missing field"));
                Assert.Empty(shop.Save.Data.PaymentsData);
                // Refused payments are never stored or posted, so the server never answers them.
                Assert.Equal(0, shop.Count("[OnPaymentResponse]"));

                var first = Paid("GPA.4");
                shop.Handler.PurchaseSuccessful(first);
                shop.Handler.PurchaseSuccessful(new PaymentInfo("coins_100", "GPA.4", "another receipt", "android", "signature"));
                // This is checked without calling Play, so the refusal happens inside
                // PurchaseSuccessful itself. The first GPA.4 is still pending because status 0
                // never settles it.
                Assert.Equal(1, shop.Count("[CheckPaymentInfo] attempt to validate different payments"));
                Assert.Equal(first, shop.Save.Data.PaymentsData.Single().Value);
                Assert.Equal(150, shop.Coins.Value);
            }
        }
    }
}
