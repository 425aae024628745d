/*
 * Checks that a subscriber stops hearing events once it is unsubscribed or its object is
 * destroyed, and that events reach only subscribers of their own type.
 */
using UnityEngine;
using Xunit;

// The engine's state and the bus are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EventBusTests
{
    class Listener : MonoBehaviour
    {
        public int heard;
        public void Hear(FinishedGame fg) => heard++;
    }

    [Fact]
    public void PublishReachesSubscribersUntilUnsubscribedOrDestroyed()
    {
        Engine.AddScene("Bus", () => { });
        UnityEngine.SceneManagement.SceneManager.LoadScene("Bus");
        Listener kept = new GameObject("kept").AddComponent<Listener>(), gone = new GameObject("gone").AddComponent<Listener>();
        Subscription<FinishedGame> sub = EventBus.Subscribe<FinishedGame>(kept.Hear);
        EventBus.Subscribe<FinishedGame>(gone.Hear);
        EventBus.Subscribe<QuitToMenu>(q => kept.heard += 100);

        EventBus.Publish(new FinishedGame());
        Object.Destroy(gone.gameObject);
        // The step ends the frame, so the destroy queued just before it takes effect.
        Engine.Step(1 / 60f);
        EventBus.Publish(new FinishedGame());
        EventBus.Unsubscribe(sub);
        EventBus.Publish(new FinishedGame());

        // kept hears the first two events but not the third, and the QuitToMenu handler never adds
        // its 100; gone hears only the first.
        Assert.Equal((2, 1), (kept.heard, gone.heard));
    }
}
