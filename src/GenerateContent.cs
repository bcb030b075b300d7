/*
 * Builds the default experiment content in code: a Content object holding three allocentric and
 * three egocentric Challenge definitions. Each Challenge has fog settings, an array of MapSet
 * entries listing scene names, and nine ChallengeBlocks whose ChallengeRounds refer back to those
 * map sets by mapSetIndex. The only cross-reference rule is that index, and every round built here
 * points inside its own challenge's maps array. DefaultContent is the public entry; autoRounds
 * generates the Distal rounds, and colorFromUint, selectSceneNames and autoSceneNames are private
 * static helpers for building colors, round lists and scene-name lists.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Holds only static members and no state, so DefaultContent can be called any number of times and
/// each call returns a newly built object graph.
/// </summary>
public class GenerateContent
{

				/// <summary>
				/// Returns a new Content with alloChallenges and egoChallenges filled, three
				/// Challenges each. Every Content, Challenge, MapSet, block, round and array is
				/// allocated inside this call, so a caller can change the result without affecting
				/// later calls. The two braced sections are separate scopes, which lets each reuse
				/// the names index and challenge.
				/// </summary>
				public static Content DefaultContent() {
								// Only alloChallenges and egoChallenges are assigned on c below;
								// any other Content fields keep whatever Content's constructor
								// gives them.
								var c = new Content();

								{
												// The array size must match the number of challenge
												// scopes below. Each scope stores its challenge at
												// index and then increments it, so adding a scope
												// without growing the array throws
												// IndexOutOfRangeException. Distal and Configuration
												// store at 1 and 0 instead: AppUI reads the order as
												// Configuration, Distal, Map use.
												var alloChallenges = new Challenge[3];
												// Counts the challenges built so far in this
												// section. Of the three scopes, only Map use uses it
												// as a slot; the other two write fixed slots.
												int index = 0;
												{
																var challenge = new Challenge();
																// The type value lets later code tell the three
																// allocentric challenges apart; name is the display
																// string.
																challenge.type = ChallengeType.AlloOrientationDistal;
																challenge.name = "Distal";
																// All six challenges use white fog; they differ only
																// in fogNear and fogFar.
																challenge.fogColor = Color.white;
																// Fog starts at distance 0 and ends at 300 here,
																// which is the widest near range among the
																// allocentric challenges.
																challenge.fogNear = 0;
																challenge.fogFar = 300;
																// Three map sets, one scene each. minimapCameraSize
																// grows from 36 to 38 to 40 as the scene suffix goes
																// from _s to _m to _l, so a larger scene gets a
																// larger minimap view.
																challenge.maps = new MapSet[] {
																				new MapSet{
																								minimapCameraSize = 36,
																								sceneNames = new string[]{"Allocentric_Distal_s"}
																				},
																				new MapSet{
																								minimapCameraSize = 38,
																								sceneNames = new string[]{"Allocentric_Distal_m"}
																				},
																				new MapSet{
																								minimapCameraSize = 40,
																								sceneNames = new string[]{"Allocentric_Distal_l"}
																				},
																};
																// Nine blocks built by autoRounds with repeat 1 and
																// mapSetCount 3, so each block has three rounds, one
																// for each map set 0, 1 and 2. The last two
																// arguments give the param range with an exclusive
																// end: autoRounds(1,3,4,5,1) gives param 4 on all
																// three rounds, (1,3,2,3,1) gives param 2. The
																// params per block therefore run 4, 3, 3, 2, 4, 3,
																// 3, 2, 1. mapSetCount must not exceed maps.Length,
																// which is 3 here.
																challenge.blocks = new ChallengeBlock[]{
																				new ChallengeBlock{rounds=autoRounds(1,3,4,5,1)},
																				new ChallengeBlock{rounds=autoRounds(1,3,3,4,1)},
																				new ChallengeBlock{rounds=autoRounds(1,3,3,4,1)},
																				new ChallengeBlock{rounds=autoRounds(1,3,2,3,1)},
																				new ChallengeBlock{rounds=autoRounds(1,3,4,5,1)},
																				new ChallengeBlock{rounds=autoRounds(1,3,3,4,1)},
																				new ChallengeBlock{rounds=autoRounds(1,3,3,4,1)},
																				new ChallengeBlock{rounds=autoRounds(1,3,2,3,1)},
																				new ChallengeBlock{rounds=autoRounds(1,3,1,2,1)}
																};
																// Distal goes into slot 1 even though it is built
																// first, so the final array order is Configuration,
																// Distal, Map use.
																alloChallenges[1] = challenge;
																// The increment keeps index equal to the number of
																// challenges built, which Map use relies on to land
																// in slot 2.
																index++;
												}
												{
																var challenge = new Challenge();
																challenge.type = ChallengeType.AlloOrientationConfiguration;
																challenge.name = "Configuration";
																// Configuration fog runs from 30 to 100, so this
																// challenge has the narrowest fog band among the
																// allocentric ones.
																challenge.fogColor = Color.white;
																challenge.fogNear = 30;
																challenge.fogFar = 100;
																// Nine map sets, all with minimapCameraSize 30, each
																// holding a single string of nine comma-separated
																// fields. Sets 7 and 8 hold the same string, so
																// blocks 7 and 8 use identical content.
																challenge.maps = new MapSet[] {
																				new MapSet{
																								minimapCameraSize = 30,
																								sceneNames = new string[]{"1,2,x,x,x,x,x,x,x"}
																				},
																				new MapSet{
																								minimapCameraSize = 30,
																								sceneNames = new string[]{"1,2,3,x,x,x,x,x,x"}
																				},
																				new MapSet{
																								minimapCameraSize = 30,
																								sceneNames = new string[]{"1,2,3,4,x,x,x,x,x"}
																				},
																				new MapSet{
																								minimapCameraSize = 30,
																								sceneNames = new string[]{"1,2,3,4,5,x,x,x,x"}
																				},
																				new MapSet{
																								minimapCameraSize = 30,
																								sceneNames = new string[]{"1,2,3,4,5,6,x,x,x"}
																				},
																				new MapSet{
																								minimapCameraSize = 30,
																								sceneNames = new string[]{"1,2,3,4,5,6,7,x,x"}
																				},
																				new MapSet{
																								minimapCameraSize = 30,
																								sceneNames = new string[]{"1,2,3,4,5,6,7,8,x"}
																				},
																				new MapSet{
																								minimapCameraSize = 30,
																								sceneNames = new string[]{"1,2,3,4,5,6,7,8,9"}
																				},
																				new MapSet{
																								minimapCameraSize = 30,
																								sceneNames = new string[]{"1,2,3,4,5,6,7,8,9"}
																				}
																};
																// Nine blocks where block k has three rounds, all on
																// map set k. No param or mapMode is set on these
																// rounds, so they keep whatever ChallengeRound
																// initializes them to.
																challenge.blocks = new ChallengeBlock[9];
																// Block 0 repeats map set 0 three times; the blocks
																// that follow move up one map set each, with the
																// same three-round shape.
																challenge.blocks[0] = new ChallengeBlock{
																				rounds = new ChallengeRound[] {
																								new ChallengeRound{
																												mapSetIndex=0,
																								},
																								new ChallengeRound{
																												mapSetIndex=0,
																								},
																								new ChallengeRound{
																												mapSetIndex=0,
																								},
																				}
																};
																challenge.blocks[1] = new ChallengeBlock{
																				rounds = new ChallengeRound[] {
																								new ChallengeRound{
																												mapSetIndex=1,
																								},
																								new ChallengeRound{
																												mapSetIndex=1,
																								},
																								new ChallengeRound{
																												mapSetIndex=1,
																								},
																				}
																};
																challenge.blocks[2] = new ChallengeBlock{
																				rounds = new ChallengeRound[] {
																								new ChallengeRound{
																												mapSetIndex=2,
																								},
																								new ChallengeRound{
																												mapSetIndex=2,
																								},
																								new ChallengeRound{
																												mapSetIndex=2,
																								},
																				}
																};
																challenge.blocks[3] = new ChallengeBlock{
																				rounds = new ChallengeRound[] {
																								new ChallengeRound{
																												mapSetIndex=3,
																								},
																								new ChallengeRound{
																												mapSetIndex=3,
																								},
																								new ChallengeRound{
																												mapSetIndex=3,
																								},
																				}
																};
																challenge.blocks[4] = new ChallengeBlock{
																				rounds = new ChallengeRound[] {
																								new ChallengeRound{
																												mapSetIndex=4,
																								},
																								new ChallengeRound{
																												mapSetIndex=4,
																								},
																								new ChallengeRound{
																												mapSetIndex=4,
																								},
																				}
																};
																challenge.blocks[5] = new ChallengeBlock{
																				rounds = new ChallengeRound[] {
																								new ChallengeRound{
																												mapSetIndex=5,
																								},
																								new ChallengeRound{
																												mapSetIndex=5,
																								},
																								new ChallengeRound{
																												mapSetIndex=5,
																								},
																				}
																};
																challenge.blocks[6] = new ChallengeBlock{
																				rounds = new ChallengeRound[] {
																								new ChallengeRound{
																												mapSetIndex=6,
																								},
																								new ChallengeRound{
																												mapSetIndex=6,
																								},
																								new ChallengeRound{
																												mapSetIndex=6,
																								},
																				}
																};
																challenge.blocks[7] = new ChallengeBlock{
																				rounds = new ChallengeRound[] {
																								new ChallengeRound{
																												mapSetIndex=7,
																								},
																								new ChallengeRound{
																												mapSetIndex=7,
																								},
																								new ChallengeRound{
																												mapSetIndex=7,
																								},
																				}
																};
																// The last block uses map set 8, the highest valid
																// index into the nine-entry maps array above.
																challenge.blocks[8] = new ChallengeBlock{
																				rounds = new ChallengeRound[] {
																								new ChallengeRound{
																												mapSetIndex=8,
																								},
																								new ChallengeRound{
																												mapSetIndex=8,
																								},
																								new ChallengeRound{
																												mapSetIndex=8,
																								},
																				}
																};

																// Configuration takes slot 0. After the increment
																// below, index is 2, the only slot still empty.
																alloChallenges[0] = challenge;
																index++;
												}
												{
																var challenge = new Challenge();
																challenge.type = ChallengeType.AlloMap;
																challenge.name = "Map use";
																// Map use fog runs from 10 to 20, the shortest fog
																// range of all six challenges.
																challenge.fogColor = Color.white;
																challenge.fogNear = 10;
																challenge.fogFar = 20;
																// Four map sets whose scene names end in 3x3, 4x4,
																// 5x5 and 6x6. minimapCameraSize grows with them
																// (56, 81, 98, 126), so valid mapSetIndex values
																// here are 0 to 3.
																challenge.maps = new MapSet[] {
																				new MapSet{
																								minimapCameraSize = 56,
																								sceneNames = new string[]{"Allocentric-Mapuse-3x3"}
																				},
																				new MapSet{
																								minimapCameraSize = 81,
																								sceneNames = new string[]{"Allocentric-Mapuse-4x4"}
																				},
																				new MapSet{
																								minimapCameraSize = 98,
																								sceneNames = new string[]{"Allocentric-Mapuse-5x5"}
																				},
																				new MapSet{
																								minimapCameraSize = 126,
																								sceneNames = new string[]{"Allocentric-Mapuse-6x6"}
																				},
																};
																// Nine blocks in three groups of three, one map mode
																// per group: blocks 0 to 2 use Splitscreen, 3 to 5
																// SplitscreenHidePlayer, and 6 to 8 MinimapFirst.
																// Inside each group, the first block uses map sets
																// 0, 0, 1, the second 0, 1, 2 and the third 1, 2, 3,
																// so difficulty rises within a group.
																challenge.blocks = new ChallengeBlock[9];
																challenge.blocks[0] = new ChallengeBlock{
																				rounds = new ChallengeRound[] {
																								new ChallengeRound{
																												// In every Map use round, param equals mapSetIndex
																												// plus 3, which is the grid size in that set's scene
																												// name. For example, mapSetIndex 1 goes with param 4
																												// and the 4x4 scene. Change the two together.
																												mapSetIndex=0,
																												mapMode = MapMode.Splitscreen,
																												param=3,
																								},
																								new ChallengeRound{
																												mapSetIndex=0,
																												mapMode = MapMode.Splitscreen,
																												param=3,
																								},
																								new ChallengeRound{
																												mapSetIndex=1,
																												mapMode = MapMode.Splitscreen,
																												param=4,
																								},
																				}
																};
																// Second Splitscreen block: three rounds on map sets
																// 0, 1 and 2 with params 3, 4 and 5.
																challenge.blocks[1] = new ChallengeBlock{
																				rounds = new ChallengeRound[] {
																								new ChallengeRound{
																												mapSetIndex=0,
																												mapMode = MapMode.Splitscreen,
																												param=3,
																								},
																								new ChallengeRound{
																												mapSetIndex=1,
																												mapMode = MapMode.Splitscreen,
																												param=4,
																								},
																								new ChallengeRound{
																												mapSetIndex=2,
																												mapMode = MapMode.Splitscreen,
																												param=5,
																								},
																				}
																};
																// Third Splitscreen block: map sets 1, 2 and 3 with
																// params 4, 5 and 6. This is the only block in its
																// group that reaches the 6x6 set.
																challenge.blocks[2] = new ChallengeBlock{
																				rounds = new ChallengeRound[] {
																								new ChallengeRound{
																												mapSetIndex=1,
																												mapMode = MapMode.Splitscreen,
																												param=4,
																								},
																								new ChallengeRound{
																												mapSetIndex=2,
																												mapMode = MapMode.Splitscreen,
																												param=5,
																								},
																								new ChallengeRound{
																												mapSetIndex=3,
																												mapMode = MapMode.Splitscreen,
																												param=6,
																								},
																				}
																};
																// First SplitscreenHidePlayer block. It repeats
																// block 0's map sets and params with only the mode
																// changed.
																challenge.blocks[3] = new ChallengeBlock{
																				rounds = new ChallengeRound[] {
																								new ChallengeRound{
																												mapSetIndex=0,
																												mapMode = MapMode.SplitscreenHidePlayer,
																												param=3,
																								},
																								new ChallengeRound{
																												mapSetIndex=0,
																												mapMode = MapMode.SplitscreenHidePlayer,
																												param=3,
																								},
																								new ChallengeRound{
																												mapSetIndex=1,
																												mapMode = MapMode.SplitscreenHidePlayer,
																												param=4,
																								},
																				}
																};
																// Same map sets and params as block 1, in
																// SplitscreenHidePlayer mode.
																challenge.blocks[4] = new ChallengeBlock{
																				rounds = new ChallengeRound[] {
																								new ChallengeRound{
																												mapSetIndex=0,
																												mapMode = MapMode.SplitscreenHidePlayer,
																												param=3,
																								},
																								new ChallengeRound{
																												mapSetIndex=1,
																												mapMode = MapMode.SplitscreenHidePlayer,
																												param=4,
																								},
																								new ChallengeRound{
																												mapSetIndex=2,
																												mapMode = MapMode.SplitscreenHidePlayer,
																												param=5,
																								},
																				}
																};
																// Same map sets and params as block 2, in
																// SplitscreenHidePlayer mode.
																challenge.blocks[5] = new ChallengeBlock{
																				rounds = new ChallengeRound[] {
																								new ChallengeRound{
																												mapSetIndex=1,
																												mapMode = MapMode.SplitscreenHidePlayer,
																												param=4,
																								},
																								new ChallengeRound{
																												mapSetIndex=2,
																												mapMode = MapMode.SplitscreenHidePlayer,
																												param=5,
																								},
																								new ChallengeRound{
																												mapSetIndex=3,
																												mapMode = MapMode.SplitscreenHidePlayer,
																												param=6,
																								},
																				}
																};
																// First MinimapFirst block. It again uses map sets
																// 0, 0, 1 with params 3, 3, 4.
																challenge.blocks[6] = new ChallengeBlock{
																				rounds = new ChallengeRound[] {
																								new ChallengeRound{
																												mapSetIndex=0,
																												mapMode = MapMode.MinimapFirst,
																												param=3,
																								},
																								new ChallengeRound{
																												mapSetIndex=0,
																												mapMode = MapMode.MinimapFirst,
																												param=3,
																								},
																								new ChallengeRound{
																												mapSetIndex=1,
																												mapMode = MapMode.MinimapFirst,
																												param=4,
																								},
																				}
																};
																// Same map sets and params as blocks 1 and 4, in
																// MinimapFirst mode.
																challenge.blocks[7] = new ChallengeBlock{
																				rounds = new ChallengeRound[] {
																								new ChallengeRound{
																												mapSetIndex=0,
																												mapMode = MapMode.MinimapFirst,
																												param=3,
																								},
																								new ChallengeRound{
																												mapSetIndex=1,
																												mapMode = MapMode.MinimapFirst,
																												param=4,
																								},
																								new ChallengeRound{
																												mapSetIndex=2,
																												mapMode = MapMode.MinimapFirst,
																												param=5,
																								},
																				}
																};
																// Last Map use block: map sets 1, 2, 3 with params
																// 4, 5, 6. Index 3 is the last valid entry of the
																// four-set maps array.
																challenge.blocks[8] = new ChallengeBlock{
																				rounds = new ChallengeRound[] {
																								new ChallengeRound{
																												mapSetIndex=1,
																												mapMode = MapMode.MinimapFirst,
																												param=4,
																								},
																								new ChallengeRound{
																												mapSetIndex=2,
																												mapMode = MapMode.MinimapFirst,
																												param=5,
																								},
																								new ChallengeRound{
																												mapSetIndex=3,
																												mapMode = MapMode.MinimapFirst,
																												param=6,
																								},
																				}
																};
																// index is 2 here after the two earlier increments,
																// so Map use fills the last slot of the three-slot
																// array.
																alloChallenges[index] = challenge;
																index++;
												}
												// The array is stored on c only after all three
												// slots are filled.
												c.alloChallenges = alloChallenges;
								}
								{
												// Unlike the allocentric section, every ego scope
												// writes to egoChallenges[index], so the order is
												// build order: Navigation at 0, Orientation at 1,
												// Landmarks at 2. Adding a scope here also means
												// growing this array.
												var egoChallenges = new Challenge[3];
												// This index is a new local scoped to the ego
												// section, so it starts again at 0.
												int index = 0;
												{
																var challenge = new Challenge();
																challenge.type = ChallengeType.EgoNavigation;
																challenge.name = "Navigation";
																challenge.fogColor = Color.white;
																// Navigation fog runs from 10 to 30; Landmarks uses
																// the same values.
																challenge.fogNear = 10;
																challenge.fogFar = 30;
																// Nine map sets of strings made only of L and R, and
																// no minimapCameraSize is set. String length grows
																// by one per set, from 2 in set 0 to 10 in set 8.
																// Set 0 has four strings and every other set has
																// eight.
																challenge.maps = new MapSet[] {
																				new MapSet{
																								sceneNames = new string[]{"LL","LR","RL","RR"}
																				},
																				new MapSet{
																								sceneNames = new string[]{"LLL","LLR","LRL","LRR","RLL","RLR","RRL","RRR"}
																				},
																				new MapSet{
																								sceneNames = new string[]{"LLRL","LLRR","LRLL","LRLR","RLRL","RLRR","RRLL","RRLR"}
																				},
																				new MapSet{
																								sceneNames = new string[]{"LLRRL","LLRRR","LRLLL","LRLLR","RLRRL","RLRRR","RRLLL","RRLLR"}
																				},
																				new MapSet{
																								sceneNames = new string[]{"LLRRLL","LLRRLR","LLRRRL","LRLLRR","RLRRLL","RRLLLR","RRLLRL","RRLLRR"}
																				},
																				new MapSet{
																								sceneNames = new string[]{"LRLLLRR","LRLLRRL","LRLLLRL","LRLLLRR","RLRRLLR","RLRRRLL","RLLRRLR","LRLLRRR"}
																				},
																				new MapSet{
																								sceneNames = new string[]{"LLRRLRRR","LRLLRLRR","RRLLRRLR","RLRLLLRR","LRLRLLRR","RLRLRRLL","RRLRLRLL","LLRLRLRR"}
																				},
																				new MapSet{
																								sceneNames = new string[]{"LLRRLRLRL","LRRLLRRRL","RRLLRLLRL","RLRLLRLRL","LRLRLRRLL","RLRLRLLRR","LLRRLRRLL","RRLLRLLRR"}
																				},
																				new MapSet{
																								sceneNames = new string[]{"LRLRLLRLLR","LLRLRLRRLL","RLRLLRLRRL","RLLRLLLRLR","RRLRLRLLRR","RLRLRRLRRL","LRLRRLRLLR","LRLLRRLRLR"}
																				},
																};
																// Block k has three rounds that all use map set k.
																// Only the set is chosen here; each set holds
																// several strings, and nothing in this method picks
																// one of them for a round.
																challenge.blocks = new ChallengeBlock[9];
																// The first block uses the two-letter set; later
																// blocks step through longer strings in order.
																challenge.blocks[0] = new ChallengeBlock {
																				rounds = new ChallengeRound[]{
																								new ChallengeRound{mapSetIndex = 0},
																								new ChallengeRound{mapSetIndex = 0},
																								new ChallengeRound{mapSetIndex = 0},
																				}
																};
																challenge.blocks[1] = new ChallengeBlock {
																				rounds = new ChallengeRound[]{
																								new ChallengeRound{mapSetIndex = 1},
																								new ChallengeRound{mapSetIndex = 1},
																								new ChallengeRound{mapSetIndex = 1},
																				}
																};
																challenge.blocks[2] = new ChallengeBlock {
																				rounds = new ChallengeRound[]{
																								new ChallengeRound{mapSetIndex = 2},
																								new ChallengeRound{mapSetIndex = 2},
																								new ChallengeRound{mapSetIndex = 2},
																				}
																};
																challenge.blocks[3] = new ChallengeBlock {
																				rounds = new ChallengeRound[]{
																								new ChallengeRound{mapSetIndex = 3},
																								new ChallengeRound{mapSetIndex = 3},
																								new ChallengeRound{mapSetIndex = 3},
																				}
																};
																challenge.blocks[4] = new ChallengeBlock {
																				rounds = new ChallengeRound[]{
																								new ChallengeRound{mapSetIndex = 4},
																								new ChallengeRound{mapSetIndex = 4},
																								new ChallengeRound{mapSetIndex = 4},
																				}
																};
																challenge.blocks[5] = new ChallengeBlock {
																				rounds = new ChallengeRound[]{
																								new ChallengeRound{mapSetIndex = 5},
																								new ChallengeRound{mapSetIndex = 5},
																								new ChallengeRound{mapSetIndex = 5},
																				}
																};
																challenge.blocks[6] = new ChallengeBlock {
																				rounds = new ChallengeRound[]{
																								new ChallengeRound{mapSetIndex = 6},
																								new ChallengeRound{mapSetIndex = 6},
																								new ChallengeRound{mapSetIndex = 6},
																				}
																};
																challenge.blocks[7] = new ChallengeBlock {
																				rounds = new ChallengeRound[]{
																								new ChallengeRound{mapSetIndex = 7},
																								new ChallengeRound{mapSetIndex = 7},
																								new ChallengeRound{mapSetIndex = 7},
																				}
																};
																// The last block uses set 8, whose strings are ten
																// letters long.
																challenge.blocks[8] = new ChallengeBlock {
																				rounds = new ChallengeRound[]{
																								new ChallengeRound{mapSetIndex = 8},
																								new ChallengeRound{mapSetIndex = 8},
																								new ChallengeRound{mapSetIndex = 8},
																				}
																};
																// Navigation is built first, so it takes slot 0.
																egoChallenges[index] = challenge;
																index++;
												}
												{
																var challenge = new Challenge();
																challenge.type = ChallengeType.EgoOrientation;
																challenge.name = "Orientation";
																challenge.fogColor = Color.white;
																// fogFar 3000 is far beyond every other challenge's
																// value, so fog has almost no effect on Orientation.
																challenge.fogNear = 10;
																challenge.fogFar = 3000;
																// Nine map sets whose strings all start with '=' and
																// are made of L, R and 0. Sets 0 to 5 have five
																// strings each and sets 6 to 8 have ten.
																challenge.maps = new MapSet[] {
																				new MapSet{
																								sceneNames = new string[]{"=L0L0R0R0L0","=L0R0L0L0R0","=L0R0R0L0L0","=L0R0L0R0L0","=R0R0L0L0R0"}
																				},
																				new MapSet{
																								sceneNames = new string[]{"=R0L0R0R0L0","=R0L0L0R0R0","=R0L0R0L0R0","=L0L0R0L0L0","=R0R0L0R0R0"}
																				},
																				new MapSet{
																								sceneNames = new string[]{"=LR0RL0RR0LR0RL0","=RL0LR0LL0RL0LR0","=LL0RR0LR0RL0RL0","=RR0LL0RL0LR0LR0","=RR0LL0RL0LR0LL0"}
																				},
																				new MapSet{
																								sceneNames = new string[]{"=LL0RR0LR0RL0RR0","=LR0LR0RL0LR0RL0","=RL0RL0LR0RL0LR0","=LR0LR0LL0RR0LL0","=RL0RL0RR0LL0RR0"}
																				},
																				new MapSet{
																								sceneNames = new string[]{"=LRR0LRL0LLR0RLR0RLR0","=RLL0RLR0RRL0LRL0LRL0","=LRR0LRL0RLL0RLL0RLL0","=RLL0RLR0LRR0LRR0LRR0","=RRL0RRL0RRL0RLR0RLR0"}
																				},
																				new MapSet{
																								sceneNames = new string[]{"=LLR0LLR0LLR0LRL0LRL0","=RRL0LRL0RLL0RLR0LLR0","=LLR0RLR0LRR0LRL0RRL0","=LLR0LLR0LLR0LRR0LLR0","=RRL0RRL0RRL0RLL0RRL0"}
																				},
																				new MapSet{
																								sceneNames = new string[]{"=LRLR0RLRR0LRLL0RLLR0LRLL0","=RLRL0LRLL0RLRR0LRRL0RLRR0","=RLRL0LRLL0RLRL0RLLR0LRRL0","=LRLR0RLRR0LRLR0LRRL0RLLR0","=LLRL0LRRL0RLRL0LRLR0LLRR0","=RRLR0RLRL0LRLR0RLRL0RRLL0","=LRLR0LRLR0LLRR0LRRL0RLRL0","=RLRL0RLRL0RRLL0RLLR0LRLR0","=RLRL0LRLL0RLRL0RRLR0LRLR0","=LRLR0RLRR0LRLR0LLRL0RLRL0"}
																				},
																				new MapSet{
																								sceneNames = new string[]{"=LRRLR0LLRRL0LRRLR0RLLRL0LRRLR0","=RLLRL0RRLLR0RLLRL0LRRLR0RLLRL0","=LLRLL0RLLRR0LLRLL0RLRRL0RLLRL0","=RRLRR0LRRLL0RRLRR0LRLLR0LRRLR0","=RLRRL0RLRRL0RRLLR0LLRLL0RRLRL0","=LRLLR0LRLLR0LLRRL0RRLRR0LLRLR0","=RRLRR0LRRLL0RRLRR0LLRRL0RRLLR0","=LLRLL0RLLRR0LLRLL0RRLLR0LLRRL0","=RLLRR0LRRLL0RLLRL0LRRLR0LLRLR0","=RLRRL0LRLLR0RLRRL0RRLLR0LRRLR0"}
																				},
																				new MapSet{
																								sceneNames = new string[]{"=RRLRRL0RLRRLR0RLLRRL0RLRRLR0LLRRLR0","=LLRLLR0LRLLRL0LRRLLR0LRLLRL0RRLLRL0","=LRRLRR0LRLLRR0LRRLLR0RLRRLR0LLRLRL0","=RLLRLL0RLRRLL0RLLRRL0LRLLRL0RRLRLR0","=RLRLRR0LRRLLR0LLRLLR0RLLRLR0LLRRLL0","=LRLRLL0RLLRRL0RRLRRL0LRRLRL0RRLLRR0","=LRRLRR0LLRLLR0RLRRLR0RLLRRL0RLLRRL0","=RLLRLL0RRLRRL0LRLLRL0LRRLLR0LRRLLR0","=LRLLRL0LRRLLR0LLRRLL0RLRLRL0LRLRLR0","=RLRRLR0RLLRRL0RRLLRR0LRLRLR0RLRLRL0"}
																				},
																};
																// Same block layout as Navigation: block k has three
																// rounds on map set k.
																challenge.blocks = new ChallengeBlock[9];
																challenge.blocks[0] = new ChallengeBlock {
																				rounds = new ChallengeRound[]{
																								new ChallengeRound{mapSetIndex = 0},
																								new ChallengeRound{mapSetIndex = 0},
																								new ChallengeRound{mapSetIndex = 0},
																				}
																};
																challenge.blocks[1] = new ChallengeBlock {
																				rounds = new ChallengeRound[]{
																								new ChallengeRound{mapSetIndex = 1},
																								new ChallengeRound{mapSetIndex = 1},
																								new ChallengeRound{mapSetIndex = 1},
																				}
																};
																challenge.blocks[2] = new ChallengeBlock {
																				rounds = new ChallengeRound[]{
																								new ChallengeRound{mapSetIndex = 2},
																								new ChallengeRound{mapSetIndex = 2},
																								new ChallengeRound{mapSetIndex = 2},
																				}
																};
																challenge.blocks[3] = new ChallengeBlock {
																				rounds = new ChallengeRound[]{
																								new ChallengeRound{mapSetIndex = 3},
																								new ChallengeRound{mapSetIndex = 3},
																								new ChallengeRound{mapSetIndex = 3},
																				}
																};
																challenge.blocks[4] = new ChallengeBlock {
																				rounds = new ChallengeRound[]{
																								new ChallengeRound{mapSetIndex = 4},
																								new ChallengeRound{mapSetIndex = 4},
																								new ChallengeRound{mapSetIndex = 4},
																				}
																};
																challenge.blocks[5] = new ChallengeBlock {
																				rounds = new ChallengeRound[]{
																								new ChallengeRound{mapSetIndex = 5},
																								new ChallengeRound{mapSetIndex = 5},
																								new ChallengeRound{mapSetIndex = 5},
																				}
																};
																challenge.blocks[6] = new ChallengeBlock {
																				rounds = new ChallengeRound[]{
																								new ChallengeRound{mapSetIndex = 6},
																								new ChallengeRound{mapSetIndex = 6},
																								new ChallengeRound{mapSetIndex = 6},
																				}
																};
																challenge.blocks[7] = new ChallengeBlock {
																				rounds = new ChallengeRound[]{
																								new ChallengeRound{mapSetIndex = 7},
																								new ChallengeRound{mapSetIndex = 7},
																								new ChallengeRound{mapSetIndex = 7},
																				}
																};
																// The final Orientation block uses set 8, one of the
																// three ten-string sets.
																challenge.blocks[8] = new ChallengeBlock {
																				rounds = new ChallengeRound[]{
																								new ChallengeRound{mapSetIndex = 8},
																								new ChallengeRound{mapSetIndex = 8},
																								new ChallengeRound{mapSetIndex = 8},
																				}
																};
																// Orientation takes slot 1.
																egoChallenges[index] = challenge;
																index++;
												}
												{
																var challenge = new Challenge();
																challenge.type = ChallengeType.EgoNavigationLandmarks;
																challenge.name = "Landmarks";
																challenge.fogColor = Color.white;
																challenge.fogNear = 10;
																challenge.fogFar = 30;
																// The map sets have the same shape as Navigation's:
																// nine sets, four strings then eight per set,
																// lengths 2 to 10. The contents are not identical,
																// though; for example, set 0 lists the same four
																// strings in a different order, and some strings in
																// sets 5 and 8 differ.
																challenge.maps = new MapSet[] {
																				new MapSet{
																								sceneNames = new string[]{"LL","RR","LR","RL"}
																				},
																				new MapSet{
																								sceneNames = new string[]{"LLL","LLR","LRL","LRR","RLL","RLR","RRL","RRR"}
																				},
																				new MapSet{
																								sceneNames = new string[]{"LLRL","LLRR","LRLL","LRLR","RLRL","RLRR","RRLL","RRLR"}
																				},
																				new MapSet{
																								sceneNames = new string[]{"LLRRL","LLRRR","LRLLL","LRLLR","RLRRL","RLRRR","RRLLL","RRLLR"}
																				},
																				new MapSet{
																								sceneNames = new string[]{"LLRRLL","LLRRLR","LLRRRL","LRLLRR","RLRRLL","RRLLLR","RRLLRL","RRLLRR"}
																				},
																				new MapSet{
																								sceneNames = new string[]{"LRLLLRR","LRLLRRL","LRLLLRL","LRLLLRR","RLRRLLL","RLRRRLL","RLRRRLR","RLRLLRRL"}
																				},
																				new MapSet{
																								sceneNames = new string[]{"LLRRLRRR","LRLLRLRR","RRLLRRLR","RLRLLLRR","LRLRLLRR","RLRLRRLL","RRLRLRLL","LLRLRLRR"}
																				},
																				new MapSet{
																								sceneNames = new string[]{"LLRRLRLRL","LRRLLRRRL","RRLLRLLRL","RLRLLRLRL","LRLRLRRLL","RLRLRLLRR","LLRRLRRLL","RRLLRLLRR"}
																				},
																				new MapSet{
																								sceneNames = new string[]{"LRLRLLRLLR","LLRLRLRRLL","RLRLLRLRRL","RLLRLLLRLR","RRLRLRLLRR","RLRLRRLRRL","RLLRLRRLRL","LRLLRRLRLR"}
																				},
																};
																// Only Landmarks assigns scrambles in this method.
																// The nine ScambleMap entries line up with the nine
																// map sets in count and in entries per set: four in
																// the first and eight in each of the rest.
																challenge.scrambles = new ScambleMap[] {
																				new ScambleMap{
																								// The first scramble set has four two-letter
																								// strings, the same as map set 0 has.
																								scramblesceneNames = new string[]{"LL","RR","RL","LR"}
																				},
																				new ScambleMap{
																								scramblesceneNames = new string[]{"LLL","LRL","RLL","RLR","LRL","LRR","RLR","RRR"}
																				},
																				new ScambleMap{
																								scramblesceneNames = new string[]{"LRLL","LRLR","LLRL","RLRL","LLRR","RRLR","LLRR","RLRR"}
																				},
																				new ScambleMap{
																								scramblesceneNames = new string[]{"RLRLL","RLLRR","LLRLL","RLLRL","RLLRR","RRLRR","LRLRL","RLLRR"}
																				},
																				new ScambleMap{
																								scramblesceneNames = new string[]{"LRLRLL","LRLLRR","RRLRL","LRRLRL","LRRLRL","LRLLRR","LRLRLR","LRRLRR"}
																				},
																				new ScambleMap{
																								scramblesceneNames = new string[]{"LRRLRLL","RLLRLRL","LLRLRLL","LRRLLLR","LRRLLRL","LRLRRLR","LRRLRRR","LRLRRLLR"}
																				},
																				new ScambleMap{
																								scramblesceneNames = new string[]{"RLRLRRLR","RLRLLRLR","RLRLRLRR","LLRRLLRR","LLRRLLRR","RRLLRLRL","LLRRLRLR","RLLRRLRL"}
																				},
																				new ScambleMap{
																								scramblesceneNames = new string[]{"LRLRLLRLR","LLRRLRLRR","RLRLRLRLL","RRLRLLRLL","LRRLLRLLR","RRLRLLRRL","RLRLLRRLL","RRLRLRLLR"}
																				},
																				new ScambleMap{
																								scramblesceneNames = new string[]{"LRLRLLLRLR","LRRLRLRLLL","RRLLRRLLRL","LLRLLRLRLR","RRLLRRLLRR","LRRLRLRLRR","LRLRRLRLRL","RLRLRLLRRL"}
																				},
																};
																// Same block layout as the other ego challenges:
																// block k has three rounds on map set k.
																challenge.blocks = new ChallengeBlock[9];
																challenge.blocks[0] = new ChallengeBlock {
																				rounds = new ChallengeRound[]{
																								new ChallengeRound{mapSetIndex = 0},
																								new ChallengeRound{mapSetIndex = 0},
																								new ChallengeRound{mapSetIndex = 0},
																				}
																};
																challenge.blocks[1] = new ChallengeBlock {
																				rounds = new ChallengeRound[]{
																								new ChallengeRound{mapSetIndex = 1},
																								new ChallengeRound{mapSetIndex = 1},
																								new ChallengeRound{mapSetIndex = 1},
																				}
																};
																challenge.blocks[2] = new ChallengeBlock {
																				rounds = new ChallengeRound[]{
																								new ChallengeRound{mapSetIndex = 2},
																								new ChallengeRound{mapSetIndex = 2},
																								new ChallengeRound{mapSetIndex = 2},
																				}
																};
																challenge.blocks[3] = new ChallengeBlock {
																				rounds = new ChallengeRound[]{
																								new ChallengeRound{mapSetIndex = 3},
																								new ChallengeRound{mapSetIndex = 3},
																								new ChallengeRound{mapSetIndex = 3},
																				}
																};
																challenge.blocks[4] = new ChallengeBlock {
																				rounds = new ChallengeRound[]{
																								new ChallengeRound{mapSetIndex = 4},
																								new ChallengeRound{mapSetIndex = 4},
																								new ChallengeRound{mapSetIndex = 4},
																				}
																};
																challenge.blocks[5] = new ChallengeBlock {
																				rounds = new ChallengeRound[]{
																								new ChallengeRound{mapSetIndex = 5},
																								new ChallengeRound{mapSetIndex = 5},
																								new ChallengeRound{mapSetIndex = 5},
																				}
																};
																challenge.blocks[6] = new ChallengeBlock {
																				rounds = new ChallengeRound[]{
																								new ChallengeRound{mapSetIndex = 6},
																								new ChallengeRound{mapSetIndex = 6},
																								new ChallengeRound{mapSetIndex = 6},
																				}
																};
																challenge.blocks[7] = new ChallengeBlock {
																				rounds = new ChallengeRound[]{
																								new ChallengeRound{mapSetIndex = 7},
																								new ChallengeRound{mapSetIndex = 7},
																								new ChallengeRound{mapSetIndex = 7},
																				}
																};
																// The last Landmarks block uses set 8, the final
																// entry of both maps and scrambles.
																challenge.blocks[8] = new ChallengeBlock {
																				rounds = new ChallengeRound[]{
																								new ChallengeRound{mapSetIndex = 8},
																								new ChallengeRound{mapSetIndex = 8},
																								new ChallengeRound{mapSetIndex = 8},
																				}
																};
																// Landmarks takes slot 2. With this increment index
																// reaches 3, equal to the array length.
																egoChallenges[index] = challenge;
																index++;
												}
												// The array is assigned only after all three ego
												// slots are filled.
												c.egoChallenges = egoChallenges;
								}
								// Both challenge arrays are set; every round built above has a
								// mapSetIndex below its own challenge's maps.Length.
								return c;
				}

				/// <summary>
				/// Unpacks a packed 32-bit color laid out as red, green, blue and alpha from the
				/// highest byte to the lowest, scaling each byte to the 0 to 1 range. For example,
				/// 0xFF8000FFu gives red 1, green 128/255 (about 0.502), blue 0 and alpha 1.
				/// </summary>
				private static Color colorFromUint(uint rgba) {
								// In C#, >> binds tighter than &, so each term shifts first and
								// then masks off one byte before dividing by 255f.
								var c = new Color(
												(rgba>>24 & 255u) / 255f,
												(rgba>>16 & 255u) / 255f,
												(rgba>>8 & 255u) / 255f,
												(rgba>>0 & 255u) / 255f
												);
								return c;
				}

				/// <summary>
				/// Returns the names in App.controller.sceneList that match the given regular
				/// expression, in the list's own order. It reads that list at call time, so
				/// App.controller and its sceneList must already be set.
				/// </summary>
				private static string[] selectSceneNames(string regexp) {
								var list = new List<string>();
								// A new Regex is built on every call; an invalid pattern makes the
								// Regex constructor throw ArgumentException.
								var regex = new Regex(regexp);
								foreach (var name in App.controller.sceneList) {
												// IsMatch looks for a match anywhere in the name, so
												// a pattern like Distal matches any name that
												// contains it. Use ^ and $ to require a whole-name
												// match.
												if (regex.IsMatch(name)) {
																list.Add(name);
												}
								}
								// Returns an empty array when nothing matches; duplicates in
								// sceneList stay duplicated.
								return list.ToArray();
				}
				/// <summary>
				/// Builds count0 times count1 names by filling format's {0} and {1} placeholders
				/// with 1-based counters. The first counter changes slowest, so the names come out
				/// row by row.
				/// </summary>
				private static string[] autoSceneNames(string format, int count0, int count1) {
								var names = new string[count0 * count1];
								for (int i = 0; i < count0; i++) {
												for (int j = 0; j < count1; j++) {
																// i * count1 + j is the row-major position. With
																// count0 2 and count1 3, the format is filled with
																// (1,1), (1,2), (1,3), (2,1), (2,2), (2,3) at
																// indexes 0 to 5.
																names[i * count1 + j] = string.Format(format,i+1,j+1);
												}
								}
								// If either count is zero, the result is an empty array.
								return names;
				}
				/// <summary>
				/// Generates rounds for every combination of map set, param value and repeat. The
				/// map set is the outer loop, then param, then repeat, so all rounds for set 0 come
				/// before set 1. paramTo is exclusive: autoRounds(2,3,1,3,1) yields 3 x 2 x 2 = 12
				/// rounds, starting with set 0 param 1 twice and then set 0 param 2 twice.
				/// </summary>
				private static ChallengeRound[] autoRounds(int repeat,int mapSetCount,int paramFrom,int paramTo, int paramDelta) {
								var list = new List<ChallengeRound>();
								for (int i = 0; i < mapSetCount; i++) {
												// The loop stops only when param equals paramTo
												// exactly, so paramTo must be reachable from
												// paramFrom in steps of paramDelta. When paramFrom
												// equals paramTo, no rounds are made for any map
												// set.
												for (int param = paramFrom; param != paramTo; param+=paramDelta) {
																for (int j = 0; j < repeat; j++) {
																				// Only mapSetIndex and param are set; mapMode and
																				// other ChallengeRound fields keep their initial
																				// values.
																				list.Add(new ChallengeRound{mapSetIndex=i,param=param});
																}
												}
								}
								// The map-set-major order of the list is the order in which the
								// rounds appear in the block.
								return list.ToArray();
				}
}
