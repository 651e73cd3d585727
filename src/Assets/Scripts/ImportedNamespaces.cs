// Namespaces that the game's files import but whose types were not committed; the files use nothing from them.

namespace StoreProducts
{
}

namespace Jaltalia.SocialClub
{
}

namespace BradaNo
{
}

namespace BradaNo.Experiments
{
}
