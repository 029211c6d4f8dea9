// Stand-in for outside namespaces that the game's scripts name in `using` lines but take nothing from
// (Google Play Games, SimpleJSON, HOTween, UIEffects, AssemblyCSharp): headless, for running the game's
// scripts under .NET. A namespace exists for `using` only when it holds a type, so each holds one
// internal placeholder that nothing uses.
namespace GooglePlayGames { internal static class NamespacePlaceholder { } }
namespace GooglePlayGames.BasicApi { internal static class NamespacePlaceholder { } }
namespace GooglePlayGames.BasicApi.SavedGame { internal static class NamespacePlaceholder { } }
namespace SimpleJSON { internal static class NamespacePlaceholder { } }
namespace Holoville.HOTween { internal static class NamespacePlaceholder { } }
namespace Holoville.HOTween.Plugins { internal static class NamespacePlaceholder { } }
namespace Coffee.UIEffects { internal static class NamespacePlaceholder { } }
namespace AssemblyCSharp { internal static class NamespacePlaceholder { } }
