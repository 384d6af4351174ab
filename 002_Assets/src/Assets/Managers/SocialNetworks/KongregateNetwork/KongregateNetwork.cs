// FriendableItem imports Assets.Managers.SocialNetworks.KongregateNetwork; it uses no type from it,
// so the namespace is declared here with nothing in it.
namespace Assets.Managers.SocialNetworks.KongregateNetwork
{
}
