// The application scripts are not part of these scripts; the namespace that InMatchResultView
// imports stays declared.
namespace Assets.Scripts.Application
{
}
