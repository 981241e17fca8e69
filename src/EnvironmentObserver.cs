/*
 * Base for components that react to the game's winter and night flags. Start subscribes to the
 * change event and applies the current state at once. OnDestroy unsubscribes.
 */
using UnityEngine;

public abstract class EnvironmentObserver : MonoBehaviour
{
    protected virtual void Start()
    {
        Game.instance.OnEnvironmentChanged += this.EnvironmentChanged;
        this.EnvironmentChanged(Game.instance.isWinter, Game.instance.isNight);
    }

    private void OnDestroy()
    {
        Game.instance.OnEnvironmentChanged -= this.EnvironmentChanged;
    }

    public abstract void EnvironmentChanged(bool isWinter, bool isNight);
}
