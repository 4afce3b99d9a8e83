// Replacement for the Post Processing v2 package (UnityEngine.Rendering.PostProcessing): volumes and
// profiles keep their state for a host to read back; nothing is drawn.
namespace UnityEngine.Rendering.PostProcessing
{
    public sealed class PostProcessProfile : ScriptableObject
    {
    }

    public sealed class PostProcessVolume : MonoBehaviour
    {
        public PostProcessProfile sharedProfile;
        public float weight = 1f;
        [System.NonSerialized] PostProcessProfile internalProfile;

        // Reading the profile gives this volume its own copy of the shared one, as the package does.
        public PostProcessProfile profile
        {
            get
            {
                if (internalProfile == null)
                    internalProfile = sharedProfile != null ? Instantiate(sharedProfile) : ScriptableObject.CreateInstance<PostProcessProfile>();
                return internalProfile;
            }
            set => internalProfile = value;
        }
    }
}
