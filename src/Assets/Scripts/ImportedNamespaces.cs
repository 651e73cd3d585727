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
