// Unity engine stand-in: namespaces the game names only in using lines
namespace UnityEngine.SceneManagement { internal class Placeholder { } }
