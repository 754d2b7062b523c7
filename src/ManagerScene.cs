// The game's own namespace that the puzzle scripts import; none of its members is used, so it stands empty.
namespace ManagerScene { }
