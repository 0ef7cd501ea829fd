// Stand-in for the platform's sign-in and leaderboard service: no service here, so each call prints
// what it asks for and the answer is always success.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms {

	public interface ILocalUser {
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine {

	public static class Social {

		public static ILocalUser localUser = new LocalUser();

		public static void ReportScore(long score, string board, Action<bool> callback) {
			Console.WriteLine("social report " + score + " " + board);
			callback(true);
		}

		public static void ShowLeaderboardUI() {
			Console.WriteLine("social leaderboard");
		}

		class LocalUser : ILocalUser {
			public void Authenticate(Action<bool> callback) {
				Console.WriteLine("social authenticate");
				callback(true);
			}
		}
	}
}
