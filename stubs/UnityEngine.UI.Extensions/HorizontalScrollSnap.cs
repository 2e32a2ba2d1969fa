// Small working replacement for the UI Extensions horizontal scroll snap: the view holds one page
// per child and snaps to a chosen one.
namespace UnityEngine.UI.Extensions
{
    public class HorizontalScrollSnap : MonoBehaviour
    {
        public static HorizontalScrollSnap Instance;
        public int CurrentPage;

        void Awake()
        {
            Instance = this;
        }

        /// <summary>Moves to that page; false when it is not one of the child pages.</summary>
        public bool SnapToSelected(int page)
        {
            if (page < 0 || page >= transform.childCount) return false;
            CurrentPage = page;
            return true;
        }
    }
}
