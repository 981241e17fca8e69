/// <summary>
/// Contract for a source that UIEventListener objects can subscribe to and unsubscribe from.
/// </summary>
public interface UIEventSource
{
    void AddListener(UIEventListener listener);
    void RemoveListener(UIEventListener listener);
}
