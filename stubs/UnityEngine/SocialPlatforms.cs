// Stand-in for the Unity engine (UnityEngine.SocialPlatforms): the game imports these namespaces but uses nothing from them; one type each makes them exist.
namespace UnityEngine.SocialPlatforms
{
	class NamespaceMarker { }
}

namespace UnityEngine.SocialPlatforms.Impl
{
	class NamespaceMarker { }
}
