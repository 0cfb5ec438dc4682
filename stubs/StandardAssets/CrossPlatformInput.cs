// Replacement for the Standard Assets asset-store package: the cross-platform input namespace (UIController only names it).
namespace UnityStandardAssets.CrossPlatformInput
{
}
