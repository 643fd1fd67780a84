using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class level_tests
{
	[Fact]
	public void level_start_puts_enemies_on_the_spawn_points_in_turn()
	{
		Program.load(1);
		Engine.Frame(0.1f);
		Transform[] spots = Program.starter.env_array[1].GetComponent<array_start_pos>().array_enemy_pos;
		int[] taken = Engine.objects.Where(g => g.GetComponent<enemy_damage>() != null && g.name.EndsWith("(Clone)"))
			.Select(g => System.Array.FindIndex(spots, s => s.position == g.transform.position)).ToArray();
		Assert.Equal(4, taken.Length);
		for (int i = 1; i < taken.Length; i++)
			Assert.Equal((taken[i - 1] + 1) % spots.Length, taken[i]);
	}
}
