// Stand-in for the libraries whose namespaces the scripts name in a using but whose types they never touch.
// A namespace reaches another assembly only through a type in it, hence one internal marker type each.
namespace MiniJSON { internal class Declared { } }
namespace ExitGames.Client.Photon.Encryption { internal class Declared { } }
namespace gamelogic { internal class Declared { } }
namespace wProtocol { internal class Declared { } }
namespace gProtocol { internal class Declared { } }
namespace DataObject { internal class Declared { } }
namespace CadyDB { internal class Declared { } }
namespace CandyWorld { internal class Declared { } }
namespace Valdemex.Entitlement { internal class Declared { } }
