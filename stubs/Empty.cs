namespace UnityEngine { class _X{} }
namespace UnityEngine.SocialPlatforms { class _X{} }
namespace UnityEngine.SocialPlatforms.GameCenter { class _X{} }
namespace UnityEngine.UI { class _X{} }
