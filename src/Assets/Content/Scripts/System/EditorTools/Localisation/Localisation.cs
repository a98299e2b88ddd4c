// The editor's localisation tools are not part of these scripts; the namespace that
// OptionsScreen and QuitScreen import stays declared.
namespace Assets.Content.Scripts.System.EditorTools.Localisation
{
}
