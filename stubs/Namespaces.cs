// Stand-in: namespaces that src/ imports and never calls into (tweening libraries, JSON
// helpers, the UI module). A namespace reaches another assembly only through a type it holds,
// so each keeps one internal marker and nothing more.
namespace DG.Tweening { internal class Marker { } }
namespace Holoville.HOTween { internal class Marker { } }
namespace SimpleJson { internal class Marker { } }
namespace SimpleJSON { internal class Marker { } }
namespace UnityEngine.UI { internal class Marker { } }
