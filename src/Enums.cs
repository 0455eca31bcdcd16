/*
 * Declares the kinds of match and the states a run can be in.
 */
namespace MelraLix {
	internal enum MatchType {
		Broad,
		Exact,
		Phrase,
	}
	enum RunMode {
		Unstarted,
		Running,
		Canceling,
	}
}
