/*
 * Shows the match phase. Initialize picks the empty or full background from the training flag and
 * hands the match data and this view to a ControllerMatchState taken from the container. Each
 * NextState call builds a new HOTween sequence. In it every player tweens to a random point set
 * with a small random delay, particles attach to random players when it plays, players are
 * re-layered by height on each update, and ControllerMatchStateNextEvent is published on
 * completion. The video overload plays a random hockey video first and starts the move once it
 * ends.
 */
using System.Collections.Generic;
using System.Linq;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Zallanex.Services;
using Zallanex.ViewModels;
using UnityEngine;
using UnityEngine.UI;
using Ninject;

namespace Zallanex.ViewModels
{
    public class MatchStateViewModel : MatchBaseStateViewModel
    {
        public GameObject backgroundFull;
        public GameObject backgroundEmpty;

        public List<PositionPoints> facedownStatePoints;
        public List<PositionPoints> defenseGatePoints;
        public List<PositionPoints> attackGatePoints;
        public List<ParticleSystem> particleRandoms;
        public List<ParticleSystem> particleGoals;
        public List<PlayerViewModel> players;
        private ControllerMatchState controllerMatchState_;


        public HockeyDisplayViewModel displayViewModel_;

        [SerializeField]
        public float speed;

        /// <summary>
        /// These three are rebuilt on each NextState call. InitializeIteration_ must run first,
        /// because the move and particle steps write into them.
        /// </summary>
        private List<IHOTweenComponent> tweens_;
        private SequenceParms sequenceParams_;
        private Sequence sequence_;

        public override void Initialize(MatchData matchData)
        {
            base.Initialize(matchData);

            backgroundEmpty.SetActive(matchData.MatchTemplate.isTraining);
            backgroundFull.SetActive(!matchData.MatchTemplate.isTraining);
            controllerMatchState_ = Container.Get<ControllerMatchState>();
            controllerMatchState_.Initialize(matchData, this);
        }

        public void UpdateHockeyDisplay(int playerGoal, int rightGoal)
        {
            displayViewModel_.LeftScore = playerGoal;
            displayViewModel_.RightScore = rightGoal;
        }

        private void InitializeIteration_()
        {
            tweens_ = new List<IHOTweenComponent>();

            sequenceParams_ = new SequenceParms();
            
            sequenceParams_.OnUpdate(delegate
                {
                    // Players at y 1, 2 and 3 get sibling indices 3, 2 and 1, so lower players are
                    // drawn later and appear in front.
                    var l = players.OrderBy(s => s.Position.y).ToList();
                    for (int i = 0; i < l.Count; i++)
                    {
                        l[i].Transform.SetSiblingIndex(l.Count - i);
                    }
                });
        
            sequenceParams_.OnComplete(delegate
                {
                    EventAggregator.GetEvent<ControllerMatchStateNextEvent>().Publish();
                });
        }

        private void InitializeMove_(List<PositionPoints> targets)
        {
            // The integer Random.Range excludes its upper bound, so this picks a valid index into
            // targets.
            var target = targets[Random.Range(0, targets.Count)];
            
            // Zip pairs players with points in order and stops at the shorter list, so any extra
            // players or points get no tween.
            foreach (var pair in players.Zip(target.points, (s, n) => new { Player = s, Target = n }))
            {
                tweens_.Add(pair.Player.Move(pair.Target.transform.position, speed));
            }
        }

        private void InitializeParticle_(List<ParticleSystem> particleSystems, int countParticle = 3)
        {
            // The chosen particle types may repeat, but the chosen players are all different.
            List<int> particlesIndex = new List<int>();
            List<int> playersIndex = new List<int>();
            
            for (int i = 0; i < countParticle; i++)
            {
                particlesIndex.Add(Random.Range(0, particleSystems.Count));
            }

            // Draws until countParticle different players are picked, so countParticle must not
            // exceed players.Count or this loop never ends.
            while (playersIndex.Count != countParticle)
            {
                var index = Random.Range(0, players.Count);
                if (playersIndex.Contains(index) == false)
                    playersIndex.Add(index);
            }

            var callback = new System.Action(delegate
                {
                    for (int i = 0; i < countParticle; i++)
                    {
                        // Each particle is spawned as a child of its player at local zero, so it
                        // follows that player's tween.
                        var particle = Instantiate(particleSystems[particlesIndex[i]]) as ParticleSystem;
                        particle.transform.SetParent(players[playersIndex[i]].transform, false);
                        particle.transform.localPosition = Vector3.zero;
                    }
                });
            
            sequenceParams_.OnPlay(delegate { callback(); });
        }

        public void NextState(List<PositionPoints> targets ,List<ParticleSystem> particles, int countParticles)
        {
            InitializeIteration_();

            InitializeMove_(targets);
            InitializeParticle_(particles, countParticles);
            // The sequence takes its params when it is built, so all callbacks must be registered
            // before this line.
            sequence_ = new Sequence(sequenceParams_);
            
            foreach (var tween in tweens_)
            {
                // The float Random.Range includes both ends, so each tween starts between 0 and
                // 0.3 seconds into the sequence.
                var delay = Random.Range(0f, 0.3f);
                sequence_.Insert(delay,tween);
            }
            
            sequence_.Play();
        }

        public void NextState(List<PositionPoints> targets ,List<ParticleSystem> particles, int countParticles, List<Zallanex.DataLayer.GeneratedAmf.HockeyVideos> hockeyVideos)
        {
            int numberVideo = Random.Range(0, hockeyVideos.Count);
            // The callback's bool is ignored; the move starts only when the video completes.
            displayViewModel_.PlayVideo(hockeyVideos[numberVideo].Coub.file, delegate(bool s)
                                        {
                                            NextState(targets ,particles, countParticles);
            
                                        });
        }

        protected override void OnDestruction()
        {
            // Disposes the controller only if Initialize created it, then lets the base class
            // clean up.
            if(controllerMatchState_ != null)
                controllerMatchState_.Dispose();
            base.OnDestruction();
        }
    }
}
