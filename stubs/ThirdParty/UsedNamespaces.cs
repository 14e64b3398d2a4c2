// namespaces the game names in using lines; their packages are not here
namespace URRemote { internal class Placeholder { } }
namespace ISL.Universe { internal class Placeholder { } }
namespace SA.Services { internal class Placeholder { } }
namespace MelleBex.Shared.Data { internal class Placeholder { } }
namespace YRTools.Unity { internal class Placeholder { } }
namespace ISShared { internal class Placeholder { } }
namespace YorRClassicVersionJalriDex { internal class Placeholder { } }
namespace YorRClassicVersionStore { internal class Placeholder { } }
namespace YorRPlayerProfile { internal class Placeholder { } }
namespace Com.YesOrRuin.Common { internal class Placeholder { } }
