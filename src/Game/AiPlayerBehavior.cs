using System.Collections;
using BravoNor.Engine;
using BravoNor.Engine.Effects;
using BravoNor.Engine.Utilities;

namespace BravoNor.Game
{
    /// <summary>
    /// An AI side: when the match waits for it, the runner works out and carries out its moves,
    /// one frame step at a time. Asked again while it is still at it, it carries on.
    /// </summary>
    public class AiPlayerBehavior : PlayerBehavior
    {
        public int PlayerEntityId = -1;

        [Inject]
        public UnityThreadedAiPlayerBehaviorRunner Runner { private get; set; }

        [Inject]
        public IRoutineRunner RoutineRunner { private get; set; }

        public bool IsPlaying { get; private set; }

        public void RespondToBlockingEffect(Effect blockingEffect)
        {
            if (IsPlaying || !(blockingEffect is MainPhaseBlockingEffect) || blockingEffect.TargetId != PlayerEntityId)
            {
                return;
            }
            IsPlaying = true;
            Runner.StartPlay(PlayerEntityId);
            RoutineRunner.StartCoroutine(Play());
        }

        private IEnumerator Play()
        {
            while (!Runner.UpdatePlay())
            {
                yield return null;
            }
            IsPlaying = false;
        }
    }
}
