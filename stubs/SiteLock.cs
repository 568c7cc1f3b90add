// Stand-in for the site lock script: a web player on a page whose host is not one of the allowed
// domains is sent to the redirect address. A desktop player is not locked.
using System;
using System.Linq;
using UnityEngine;

public static class SiteLock {
	public static void Create(string redirect, params string[] domains) {
		if (!Application.isWebPlayer)
			return;
		if (!Uri.TryCreate(Application.absoluteURL, UriKind.Absolute, out Uri page) || !domains.Contains(page.Host))
			Application.OpenURL(redirect);
	}
}
