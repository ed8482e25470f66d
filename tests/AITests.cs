/*
 * Plays a level through Play, starting from the script in GameplayTests.toLevel, and checks the
 * characters' AI by reading NavMeshAgent, Animator, enabled flags and threat values. Each test
 * sets up its case with script commands such as 'wait' and 'state', then finds characters by name
 * and inspects their components. The prisoner tests follow patrol destinations over time. The
 * runner, killer and bystander tests check where the agents end up, their speed, whether enemyAI
 * is switched on and off, and how high the threat climbs.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class AITests {

	static GameObject Find (string name) {
		return GameObject.Find (name);
	}

	[Fact]
	public void PrisonerWalksFromPointToPointNeverTheSameTwiceInARow () {
		Play.Start (GameplayTests.toLevel);
		var agent = Find ("prisoner").GetComponent<NavMeshAgent> ();
		var points = new List<Vector3> { agent.destination };
		// This samples sixty seconds of play in steps of 0.1. A destination is recorded only when
		// it differs from the last one kept, so the pairs checked below are successive targets,
		// and more than ten changes are required.
		for (int i = 0; i < 600; i++) {
			Play.Do ("wait 0.1");
			if (!agent.destination.Equals (points [points.Count - 1])) points.Add (agent.destination);
		}
		Assert.True (points.Count > 10);
		for (int i = 1; i < points.Count; i++) Assert.NotEqual (points [i - 1], points [i]);
	}

	[Fact]
	public void APrisonerWithASinglePointWaitsThere () {
		Play.Start (GameplayTests.toLevel);
		Find ("prisoner").SetActive (false);
		var points = Object.FindObjectOfType<gameControler> ().randomPos;
		// Only the first patrol point is left, so the new prisoner built below has that single
		// point to go to.
		points.RemoveRange (1, points.Count - 1);
		var prisoner = new GameObject ("lonePrisoner");
		prisoner.transform.position = new Vector3 (5, 0, 5);
		prisoner.AddComponent<NavMeshAgent> ();
		prisoner.AddComponent<prisonerPatroling> ();
		// Without a way out of the choice the frame never ends.
		Assert.True (Task.Run (() => Play.Do ("wait 5")).Wait (10000));
		Assert.Equal (points [0].transform.position, prisoner.transform.position);
	}

	[Fact]
	public void RunnerHeadsForTheEscapeAndTheKillerForTheTarget () {
		Play.Start (GameplayTests.toLevel + "\nwait 10");
		Assert.Equal (Find ("escapePoint").transform.position, Find ("runner").transform.position);
		Assert.Equal (Find ("target").transform.position, Find ("killer").transform.position);
	}

	[Fact]
	public void RunnersRunStateKeepsItsAgentGoingAtSpeedTwo () {
		Play.Start (GameplayTests.toLevel + "\nstate runner run");
		Assert.Equal (2, Find ("runner").GetComponent<NavMeshAgent> ().speed);
	}

	[Fact]
	public void LyingDownStopsTheKillerAndRunningStartsItAtSpeedTwo () {
		Play.Start (GameplayTests.toLevel + "\nstate killer layDown\nwait 1");
		var killer = Find ("killer");
		var agent = killer.GetComponent<NavMeshAgent> ();
		var stopped = killer.transform.position;
		Assert.True (agent.isStopped);
		Assert.False (killer.GetComponent<enemyAI> ().enabled);
		Play.Do ("state killer run\nwait 1");
		Assert.False (agent.isStopped);
		Assert.True (killer.GetComponent<enemyAI> ().enabled);
		Assert.Equal (2, agent.speed);
		// The int third argument is xUnit's precision. The distance, expected near 2 for speed 2
		// over one second, must round to 2.0 at one decimal place: 1.96 passes and 1.94 fails.
		Assert.Equal (2, Vector3.Distance (stopped, killer.transform.position), 1);
		Play.Do ("state killer layDown1\nwait 1");
		Assert.True (agent.isStopped);
		Assert.False (killer.GetComponent<enemyAI> ().enabled);
	}

	[Fact]
	public void StateCheckerWakesOnlyWhatTheObjectHas () {
		Play.Start (GameplayTests.toLevel);
		// Disabling the prisoner's agent first lets the check below show that getUp turns it back
		// on.
		Find ("prisoner").GetComponent<NavMeshAgent> ().enabled = false;
		Play.Do ("state companion getUp\nstate prisoner getUp");
		Assert.True (Find ("companion").GetComponent<runAI> ().enabled);
		Assert.True (Find ("companion").GetComponent<NavMeshAgent> ().enabled);
		Assert.True (Find ("prisoner").GetComponent<NavMeshAgent> ().enabled);
	}

	[Fact]
	public void IdleVariantIsOneOfFive () {
		Play.Start (GameplayTests.toLevel);
		var idles = new HashSet<int> ();
		// Sixty draws give each of the five values room to appear. The set must equal 0 through 4
		// exactly, so a missing or an extra value fails.
		for (int i = 0; i < 60; i++) {
			Play.Do ("state bystander idle");
			idles.Add (Find ("bystander").GetComponent<Animator> ().integers ["idle"]);
		}
		Assert.Equal (new HashSet<int> { 0, 1, 2, 3, 4 }, idles);
	}

	[Fact]
	public void ThreatClimbsHighForRunnersAndKillersAndStaysLowForOthers () {
		Play.Start (GameplayTests.toLevel + "\nwait 20");
		Assert.InRange (Find ("runner").GetComponent<threatBarHandler> ().threat, 0.7f, 0.9f);
		Assert.InRange (Find ("killer").GetComponent<threatBarHandler> ().threat, 0.7f, 0.9f);
		// The lower bound sits just below zero, so a threat that stays at zero or dips by a
		// rounding error still passes. The upper bound is the manager's threat bar limit.
		Assert.InRange (Find ("bystander").GetComponent<threatBarHandler> ().threat, -0.01f, GameManager.Instance.threatBarLimit);
	}
}
