using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RulesTests {
	[Fact]
	public void CollidingDetectorCountsEveryContactAndSignalsOnlyTheFirst() {
		GameObject marble = new GameObject("Player");
		marble.AddComponent<Collider>();
		CollidingDetector detector = marble.AddComponent<CollidingDetector>();
		GameObject floor = new GameObject("Floor");
		floor.AddComponent<Collider>();
		int changes = 0;
		detector.changed += (sender, args) => changes++;

		Physics.Contact(marble, floor, false, true);
		Physics.Contact(marble, floor, false, true);
		Physics.Contact(marble, floor, false, false);
		Assert.True(detector.IsColliding());
		Assert.Equal(1, changes);
		Physics.Contact(marble, floor, false, false);
		Assert.False(detector.IsColliding());
	}
}
