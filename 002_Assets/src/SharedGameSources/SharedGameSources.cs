// PopupFlyingTextController imports SharedGameSources; it uses no type from it, so the namespace
// is declared here with nothing in it.
namespace SharedGameSources
{
}
