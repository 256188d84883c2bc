// Stand-in: namespaces that the scripts' using lines name and whose types they don't use.
// A namespace exists for another assembly only while it holds a type: these hold an empty one.
namespace UnityEngine.Events { class Empty { } }
namespace UnityEngine.EventSystems { class Empty { } }
namespace UnityEngine.SceneManagement { class Empty { } }
