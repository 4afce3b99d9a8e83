using UnityEngine;
/// <summary>
/// The Framerate Monitor allows you take custom user reports when performance deteriorates below a 
/// certain point. To use, simply attach this script to any game object in your Scene and hook up the appropriate values.
/// </summary>
public class FramerateMonitor : UserReportingMonitor
{
    private float duration;

    /// <summary>
    /// The maximum duration in seconds of poor performance before a custom user report is taken.
    /// </summary>
    public float MaximumDurationInSeconds;
    
    /// <summary>
    /// The minimum acceptable framerate.
    /// </summary>
    public float MinimumFramerate;

    /// <summary>
    /// Initializes Framerate Monitor.
    /// </summary>
    public FramerateMonitor()
    {
        MaximumDurationInSeconds = 10f;
        MinimumFramerate = 15f;
    }

    private void Update()
    {
        float delta = Time.deltaTime;
        // Instant frame rate per frame: a 0.1 s frame is 10 fps, under the default 15.
        if (1f / delta < MinimumFramerate)
        {
            duration += delta;
        }
        else
        {
            // One good frame resets the count, so only unbroken slow stretches report.
            duration = 0f;
        }
        if (duration > MaximumDurationInSeconds)
        {
            // Resetting before Trigger means a continuing slowdown reports again only after
            // another full window, not every frame.
            duration = 0f;
            this.Trigger();
        }
    }
}
