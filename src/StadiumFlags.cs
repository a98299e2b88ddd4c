/*
 * Paints the stadium flags: SetTeamFlags gives the home flag renderers one team's icon texture and
 * the guest renderers the other's. Each icon is looked up by team id through the application's
 * content provider.
 */
using Assets.Content.Scripts.System;
using UnityEngine;

/// <summary>
/// The stadium's flags of the two teams in the match.
/// </summary>
public class StadiumFlags : Singleton<StadiumFlags>
{
    [SerializeField] private Renderer[] _homeTeamFlags;
    [SerializeField] private Renderer[] _guestTeamFlags;

    public void SetTeamFlags(int homeTeam, int guestTeam)
    {
        SetFlags(_homeTeamFlags, homeTeam);
        SetFlags(_guestTeamFlags, guestTeam);
    }

    private static void SetFlags(Renderer[] flags, int teamId)
    {
        var texture = ApplicationController.Instance.ContentProvider.GetTeamIcon(teamId).texture;
        // Using material rather than sharedMaterial gives each renderer its own copy, so the
        // shared material keeps its texture.
        for (var i = 0; i < flags.Length; i++)
            flags[i].material.mainTexture = texture;
    }
}
