using UnityEngine;

public class UserReportingConfigureOnly : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Configures user reporting only once. Later instances keep the existing client.
        if (Unity.Cloud.UserReporting.Plugin.UnityUserReporting.CurrentClient == null)
        {
            Unity.Cloud.UserReporting.Plugin.UnityUserReporting.Configure();
        }
    }
}
