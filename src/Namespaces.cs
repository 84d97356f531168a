// Namespaces that the game's files name in using lines and take nothing from.
namespace ItemData { }
namespace MessyData { }
namespace LoREmu { }
namespace Carrot { }
namespace Context { }
namespace TitanShift { }
namespace HedgeEyes { }
namespace Kwek { }
namespace Bindings.Types { }
namespace Bedtime { }
