// Stand-in for TGTools' social sign-in: no user is signed in, so there is no avatar and nothing
// fires onUpdatedSocialInformation unless a test invokes it.
using System;
using UnityEngine;

public class TGSocial
{
    public Action<Texture2D, string> onUpdatedSocialInformation;

    public Texture2D GetUserAvatar()
    {
        return null;
    }
}
