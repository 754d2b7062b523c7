// The game's own namespace that the shop and settings scripts import; none of its members is used, so it stands empty.
namespace PLAYER_INFO { }
