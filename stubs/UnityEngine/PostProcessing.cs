// Stand-in of the Unity engine's post-processing stack (not its code): the profile's effects are
// switches that nothing draws.
namespace UnityEngine.PostProcessing
{
    public class PostProcessingBehaviour : MonoBehaviour
    {
        public PostProcessingProfile profile = new PostProcessingProfile();
    }

    public class PostProcessingProfile : Object
    {
        public PostProcessingModel fog = new PostProcessingModel();
        public PostProcessingModel antialiasing = new PostProcessingModel();
        public PostProcessingModel ambientOcclusion = new PostProcessingModel();
        public PostProcessingModel motionBlur = new PostProcessingModel();
        public PostProcessingModel colorGrading = new PostProcessingModel();
        public PostProcessingModel grain = new PostProcessingModel();
        public PostProcessingModel vignette = new PostProcessingModel();
    }

    public class PostProcessingModel
    {
        public bool enabled = true;
    }
}
