/*
 * Declares enums for scene types, tutorial steps and per-stage in-game sound effects. The first
 * three enums number their members implicitly from 0. eSE_InGame assigns explicit values that
 * restart at 0 for every stage group from S1 to S66. Because of that restart, many eSE_InGame
 * names share one integer, so a value alone does not tell which stage it belongs to. Within each
 * group the values are contiguous, so the group's highest value plus one is its count of names.
 */
using UnityEngine;

namespace COMMON {
    /// <summary>
    /// The implicit values run from 0 to 5, ePermission through eInGame. Reordering the members
    /// changes every stored or cast integer.
    /// </summary>
    public enum eSceneType
    {
        ePermission,
        eCheck,
        eTitle,
        eChapter,
        eMainMenu,
        eInGame
    }

    /// <summary>
    /// The values are 0 to 2, in declaration order.
    /// </summary>
    public enum eTutorial_Text
    {
        eStage_1_TutoText_1,
        eStage_1_TutoText_2,
        eStage_1_TutoText_3
    }

    /// <summary>
    /// There are four states, 0 to 3, against three text keys in eTutorial_Text, so the two enums
    /// do not match one to one by value.
    /// </summary>
    public enum eTutorial_State
    {
        eStage_1_Tuto_1,
        eStage_1_Tuto_2,
        eStage_1_Tuto_3,
        eStage_1_Tuto_4
    }

    /// <summary>
    /// Members alias each other: eSE_S1_snd_e01, eSE_S2_snd_e01 and eSE_S13_snd_s46_02 all equal 0.
    /// As a result, comparing names from different stages can return true, and one switch cannot
    /// hold two such names as case labels. Also, ToString or Enum.GetName on a shared value may
    /// return any of the aliased names.
    /// </summary>
    public enum eSE_InGame
    {
        /// <summary>
        /// Stage 1 has one name, so its only value is 0.
        /// </summary>
        eSE_S1_snd_e01 = 0,
        /// <summary>
        /// Stage 2 covers 0 to 2. Casting 3 to eSE_InGame is legal, but that value matches names
        /// from later stages, such as eSE_S3_snd_s3_01, not a stage 2 name.
        /// </summary>
        eSE_S2_snd_e01 = 0, eSE_S2_snd_e15 = 1, eSE_S2_snd_s2_01 = 2,
        /// <summary>
        /// In stages 3 through 12, the suffixes e01, e15 and e03 hold 0, 1 and 2. Each stage's
        /// remaining names follow from 3.
        /// </summary>
        eSE_S3_snd_e01 = 0, eSE_S3_snd_e15 = 1, eSE_S3_snd_e03 = 2, eSE_S3_snd_s3_01 = 3,
        eSE_S4_snd_e01 = 0, eSE_S4_snd_e15 = 1, eSE_S4_snd_e03 = 2, eSE_S4_snd_s4_01 = 3,
        eSE_S5_snd_e01 = 0, eSE_S5_snd_e15 = 1, eSE_S5_snd_e03 = 2, eSE_S5_snd_s5_01 = 3, eSE_S5_snd_s5_02 = 4,
        /// <summary>
        /// Stage 6 has seven names, 0 to 6. A suffix can have a different value in another stage:
        /// e13 is 4 here but 3 in stage 8.
        /// </summary>
        eSE_S6_snd_e01 = 0, eSE_S6_snd_e15 = 1, eSE_S6_snd_e03 = 2, eSE_S6_snd_s6_01 = 3, eSE_S6_snd_e13 = 4, eSE_S6_snd_e14 = 5, eSE_S6_snd_e08 = 6,
        eSE_S7_snd_e01 = 0, eSE_S7_snd_e15 = 1, eSE_S7_snd_e03 = 2, eSE_S7_snd_e14 = 3, eSE_S7_snd_s7_04 = 4, eSE_S7_snd_s46_02 = 5, eSE_S7_snd_e13 = 6,
        eSE_S8_snd_e01 = 0, eSE_S8_snd_e15 = 1, eSE_S8_snd_e03 = 2, eSE_S8_snd_e13 = 3, eSE_S8_snd_s8_01 = 4,
        eSE_S9_snd_e01 = 0, eSE_S9_snd_e15 = 1, eSE_S9_snd_e03 = 2, eSE_S9_snd_s9_01 = 3, eSE_S9_snd_s9_02 = 4,
        eSE_S10_snd_e01 = 0, eSE_S10_snd_e15 = 1, eSE_S10_snd_e03 = 2, eSE_S10_snd_e13 = 3, eSE_S10_snd_s10_01 = 4,
        eSE_S11_snd_e01 = 0, eSE_S11_snd_e15 = 1, eSE_S11_snd_e03 = 2, eSE_S11_snd_s31_02 = 3, eSE_S11_snd_s31_11 = 4, eSE_S11_snd_s31_08 = 5, eSE_S11_snd_s3_01 = 6,
        eSE_S12_snd_e01 = 0, eSE_S12_snd_e15 = 1, eSE_S12_snd_e03 = 2, eSE_S12_snd_s9_01 = 3, eSE_S12_snd_s9_02 = 4, eSE_S12_snd_e13 = 5, eSE_S12_snd_e14 = 6, eSE_S12_snd_e43_02 = 7,
        /// <summary>
        /// Stage 13 breaks the early pattern: it opens with s46_02 at 0 and places e01 at 7. So
        /// eSE_S13_snd_e01 equals 7, while eSE_S2_snd_e01 equals 0.
        /// </summary>
        eSE_S13_snd_s46_02 = 0, eSE_S13_snd_e03 = 1, eSE_S13_snd_s43_03 = 2, eSE_S13_snd_s31_05 = 3, eSE_S13_snd_s7_02 = 4, eSE_S13_snd_s43_02 = 5, eSE_S13_snd_s210_01 = 6, eSE_S13_snd_e01 = 7,
        /// <summary>
        /// A group can span several lines. Stage 13 continues here from 8 to 14, fifteen names in
        /// all.
        /// </summary>
        eSE_S13_snd_s113_01 = 8, eSE_S13_snd_s44_01 = 9, eSE_S13_snd_s8_01 = 10, eSE_S13_snd_s41_01 = 11, eSE_S13_snd_e13 = 12, eSE_S13_snd_e14 = 13, eSE_S13_snd_s2_01 = 14,
        /// <summary>
        /// Stage 14 runs from 0 to 16 across two lines, seventeen names.
        /// </summary>
        eSE_S14_snd_s114_01 = 0, eSE_S14_snd_s114_02 = 1, eSE_S14_snd_s7_04 = 2, eSE_S14_snd_s46_02 = 3, eSE_S14_snd_e13 = 4, eSE_S14_snd_e14 = 5, eSE_S14_snd_s113_01 = 6, eSE_S14_snd_s46_04 = 7, eSE_S14_snd_s45_01 = 8,
        /// <summary>
        /// For example, (int)eSE_InGame.eSE_S14_snd_e03 yields 16.
        /// </summary>
        eSE_S14_snd_e01 = 9, eSE_S14_snd_s210_01 = 10, eSE_S14_snd_s31_05 = 11, eSE_S14_snd_s10_01 = 12, eSE_S14_snd_e08 = 13, eSE_S14_snd_s114_03 = 14, eSE_S14_snd_s2_01 = 15, eSE_S14_snd_e03 = 16,
        /// <summary>
        /// Stages 15 through 28 each open with s21_01 at 0, so those fourteen names equal one
        /// another and every other stage's first name.
        /// </summary>
        eSE_S15_snd_s21_01 = 0, eSE_S15_snd_s21_02 = 1,
        eSE_S16_snd_s21_01 = 0, eSE_S16_snd_s21_02 = 1, eSE_S16_snd_e03 = 2,
        eSE_S17_snd_s21_01 = 0, eSE_S17_snd_s22_01 = 1, eSE_S17_snd_s22_02 = 2,
        eSE_S18_snd_s21_01 = 0, eSE_S18_snd_s23_01 = 1, eSE_S18_snd_s23_03 = 2, eSE_S18_snd_s23_04 = 3, eSE_S18_snd_s23_05 = 4, eSE_S18_snd_s23_06 = 5, eSE_S18_snd_s23_07 = 6,
        eSE_S19_snd_s21_01 = 0, eSE_S19_snd_s28_01 = 1,
        eSE_S20_snd_s21_01 = 0, eSE_S20_snd_s29_01 = 1,
        /// <summary>
        /// Stage 21 has eight names, 0 to 7, the most of any group that opens with s21_01.
        /// </summary>
        eSE_S21_snd_s21_01 = 0, eSE_S21_snd_s25_01 = 1, eSE_S21_snd_s25_02 = 2, eSE_S21_snd_s25_03 = 3, eSE_S21_snd_s25_04 = 4, eSE_S21_snd_s25_05 = 5, eSE_S21_snd_s25_06 = 6, eSE_S21_snd_s25_07 = 7,
        eSE_S22_snd_s21_01 = 0, eSE_S22_snd_s24_01 = 1, eSE_S22_snd_s6_01 = 2,
        eSE_S23_snd_s21_01 = 0, eSE_S23_snd_s26_01 = 1,
        eSE_S24_snd_s21_01 = 0, eSE_S24_snd_s28_01 = 1,
        eSE_S25_snd_s21_01 = 0, eSE_S25_snd_s28_01 = 1, eSE_S25_snd_s31_06 = 2, eSE_S25_snd_s22_02 = 3,
        eSE_S26_snd_s21_01 = 0, eSE_S26_snd_s47_04 = 1,
        eSE_S27_snd_s21_01 = 0, eSE_S27_snd_s22_02 = 1,
        eSE_S28_snd_s21_01 = 0, eSE_S28_snd_s10_01 = 1,
        /// <summary>
        /// Stage 29 opens with its own s36 names. Shared suffixes keep no fixed value: s31_05 is 8
        /// here but 3 in stage 30.
        /// </summary>
        eSE_S29_snd_s36_01 = 0, eSE_S29_snd_s36_02 = 1, eSE_S29_snd_s36_03 = 2, eSE_S29_snd_s31_02 = 3, eSE_S29_snd_s31_01 = 4, eSE_S29_snd_s33_05 = 5, eSE_S29_snd_s31_09 = 6, eSE_S29_snd_e13 = 7, eSE_S29_snd_s31_05 = 8,
        eSE_S30_snd_s37_01 = 0, eSE_S30_snd_s31_02 = 1, eSE_S30_snd_s31_01 = 2, eSE_S30_snd_s31_05 = 3, eSE_S30_snd_e13 = 4, eSE_S30_snd_e03 = 5, eSE_S30_snd_e01 = 6, eSE_S30_snd_e15 = 7,
        /// <summary>
        /// Stage 31 runs from 0 to 13 across two lines, fourteen names.
        /// </summary>
        eSE_S31_snd_s31_01 = 0, eSE_S31_snd_s31_02 = 1, eSE_S31_snd_s31_03 = 2, eSE_S31_snd_s31_04 = 3, eSE_S31_snd_e03 = 4, eSE_S31_snd_e31_05 = 5, eSE_S31_snd_e31_06 = 6,
        eSE_S31_snd_s4_01 = 7, eSE_S31_snd_s31_08 = 8, eSE_S31_snd_s31_09 = 9, eSE_S31_snd_e13 = 10, eSE_S31_snd_e14 = 11, eSE_S31_snd_s31_10 = 12, eSE_S31_snd_s31_11 = 13,
        /// <summary>
        /// Stage 32 runs from 0 to 12. Here e01 is 8 and e15 is 12, far from the 0 and 1 they take
        /// in stages 2 through 12.
        /// </summary>
        eSE_S32_snd_s32_01 = 0, eSE_S32_snd_s32_02 = 1, eSE_S32_snd_s32_03 = 2, eSE_S32_snd_s32_04 = 3, eSE_S32_snd_s31_09 = 4, eSE_S32_snd_e13 = 5, eSE_S32_snd_e14 = 6,
        eSE_S32_snd_s32_05 = 7, eSE_S32_snd_e01 = 8, eSE_S32_snd_s32_06 = 9, eSE_S32_snd_s32_07 = 10, eSE_S32_snd_s26_01 = 11, eSE_S32_snd_e15 = 12,
        eSE_S33_snd_s34_01 = 0, eSE_S33_snd_s33_01 = 1, eSE_S33_snd_s210_01 = 2, eSE_S33_snd_s33_02 = 3, eSE_S33_snd_s33_03 = 4, eSE_S33_snd_s33_04 = 5,
        eSE_S33_snd_s32_05 = 6, eSE_S33_snd_s33_05 = 7, eSE_S33_snd_s31_09 = 8, eSE_S33_snd_e13 = 9, eSE_S33_snd_e14 = 10, eSE_S33_snd_e15 = 11,
        eSE_S34_snd_s31_02 = 0, eSE_S34_snd_s31_01 = 1, eSE_S34_snd_e13 = 2, eSE_S34_snd_e14 = 3, eSE_S34_snd_s34_01 = 4, eSE_S34_snd_s34_02 = 5, eSE_S34_snd_s34_03 = 6, eSE_S34_snd_s34_04 = 7, eSE_S34_snd_s34_05 = 8,
        eSE_S34_snd_s34_06 = 9, eSE_S34_snd_s34_07 = 10, eSE_S34_snd_e03 = 11, eSE_S34_snd_s4_01 = 12, eSE_S34_snd_s34_08 = 13, eSE_S34_snd_s34_09 = 14, eSE_S34_snd_s34_10 = 15, eSE_S34_snd_s34_11 = 16,
        eSE_S35_snd_s4_01 = 0, eSE_S35_snd_s35_02 = 1, eSE_S35_snd_s35_03 = 2, eSE_S35_snd_s35_04 = 3, eSE_S35_snd_s35_05 = 4, eSE_S35_snd_s35_06 = 5,
        eSE_S35_snd_s31_09 = 6, eSE_S35_snd_e13 = 7, eSE_S35_snd_e14 = 8, eSE_S35_snd_e01 = 9, eSE_S35_snd_e15 = 10,
        eSE_S36_snd_s34_01 = 0, eSE_S36_snd_s23_04 = 1, eSE_S36_snd_s210_01 = 2, eSE_S36_snd_s31_01 = 3, eSE_S36_snd_e08 = 4, eSE_S36_snd_s32_04 = 5, eSE_S36_snd_s32_05 = 6, eSE_S36_snd_s31_03 = 7,
        eSE_S36_snd_s43_03 = 8, eSE_S36_snd_s33_05 = 9, eSE_S36_snd_s7_05 = 10, eSE_S36_snd_s6_01 = 11, eSE_S36_snd_e13 = 12, eSE_S36_snd_e14 = 13, eSE_S36_snd_s38_01 = 14, eSE_S36_snd_s5_02 = 15,
        eSE_S37_snd_s5_01 = 0, eSE_S37_snd_s41_01 = 1, eSE_S37_snd_e15 = 2, eSE_S37_snd_e01 = 3,
        eSE_S38_snd_s10_01 = 0, eSE_S38_snd_s34_09 = 1, eSE_S38_snd_e15 = 2, eSE_S38_snd_e01 = 3,
        eSE_S39_snd_s43_01 = 0, eSE_S39_snd_s43_02 = 1, eSE_S39_snd_s43_03 = 2, eSE_S39_snd_s43_04 = 3, eSE_S39_snd_e15 = 4, eSE_S39_snd_e01 = 5, eSE_S39_snd_s43_05 = 6,
        eSE_S40_snd_s44_01 = 0, eSE_S40_snd_s41_01 = 1, eSE_S40_snd_s10_01 = 2, eSE_S40_snd_e15 = 3, eSE_S40_snd_e01 = 4, eSE_S40_snd_e13 = 5, eSE_S40_snd_e14 = 6,
        eSE_S41_snd_s45_01 = 0, eSE_S41_snd_s45_02 = 1, eSE_S41_snd_s31_10 = 2, eSE_S41_snd_s45_03 = 3, eSE_S41_snd_s26_01 = 4, eSE_S41_snd_e15 = 5, eSE_S41_snd_e01 = 6,
        eSE_S42_snd_s46_01 = 0, eSE_S42_snd_s46_02 = 1, eSE_S42_snd_s46_03 = 2, eSE_S42_snd_e15 = 3, eSE_S42_snd_e01 = 4,
        eSE_S42_snd_s31_02 = 5, eSE_S42_snd_s46_04 = 6, eSE_S42_snd_s45_01 = 7, eSE_S42_snd_s47_04 = 8, eSE_S42_snd_s31_01 = 9,
        eSE_S43_snd_s47_01 = 0, eSE_S43_snd_s47_02 = 1, eSE_S43_snd_s47_03 = 2, eSE_S43_snd_s32_05 = 3, eSE_S43_snd_e17 = 4, eSE_S43_snd_s47_04 = 5,
        eSE_S43_snd_s41_01 = 6, eSE_S43_snd_s22_02 = 7, eSE_S43_snd_s47_05 = 8, eSE_S43_snd_s47_06 = 9, eSE_S43_snd_s31_01 = 10,
        eSE_S44_snd_s48_01 = 0, eSE_S44_snd_s43_03 = 1, eSE_S44_snd_s7_02 = 2, eSE_S44_snd_s4_01 = 3, eSE_S44_snd_e08 = 4, eSE_S44_snd_e03 = 5, eSE_S44_snd_s31_05 = 6,
        eSE_S44_snd_s33_01 = 7, eSE_S44_snd_e15 = 8, eSE_S44_snd_e01 = 9, eSE_S44_snd_s31_09 = 10, eSE_S44_snd_e13 = 11, eSE_S44_snd_e14 = 12,
        eSE_S45_snd_s49_01 = 0, eSE_S45_snd_s8_01 = 1, eSE_S45_snd_e01 = 2, eSE_S45_snd_s7_04 = 3, eSE_S45_snd_e13 = 4, eSE_S45_snd_e14 = 5,
        eSE_S46_snd_s41_01 = 0, eSE_S46_snd_s9_01 = 1, eSE_S46_snd_e15 = 2, eSE_S46_snd_s22_02 = 3, eSE_S46_snd_s47_04 = 4,
        eSE_S47_snd_s43_04 = 0, eSE_S47_snd_s47_02 = 1, eSE_S47_snd_s23_04 = 2, eSE_S47_snd_s43_02 = 3, eSE_S47_snd_s43_03 = 4, eSE_S47_snd_e08 = 5, eSE_S47_snd_s8_01 = 6, eSE_S47_snd_e13 = 7, eSE_S47_snd_e14 = 8,
        /// <summary>
        /// Stage 48 is the largest group, 0 to 21 over three lines, so 21 is the highest value
        /// anywhere in eSE_InGame.
        /// </summary>
        eSE_S48_snd_s31_08 = 0, eSE_S48_snd_s31_11 = 1, eSE_S48_snd_s51_01 = 2, eSE_S48_snd_s26_01 = 3, eSE_S48_snd_s51_02 = 4, eSE_S48_snd_s34_02 = 5, eSE_S48_snd_s31_01 = 6, eSE_S48_snd_s33_01 = 7,
        eSE_S48_snd_s51_03 = 8, eSE_S48_snd_s51_04 = 9, eSE_S48_snd_s51_05 = 10, eSE_S48_snd_s51_06 = 11, eSE_S48_snd_s51_07 = 12, eSE_S48_snd_s51_08 = 13, eSE_S48_snd_s51_09 = 14,
        eSE_S48_snd_s51_10 = 15, eSE_S48_snd_s31_03 = 16, eSE_S48_snd_s43_02 = 17, eSE_S48_snd_e03 = 18, eSE_S48_snd_s51_11 = 19, eSE_S48_snd_s51_12 = 20, eSE_S48_snd_s4_01 = 21,
        eSE_S49_snd_s52_01 = 0, eSE_S49_snd_s3_01 = 1, eSE_S49_snd_s47_01 = 2, eSE_S49_snd_s22_02 = 3, eSE_S49_snd_s43_02 = 4, eSE_S49_snd_s52_02 = 5, eSE_S49_snd_s52_03 = 6, eSE_S49_snd_e03 = 7, eSE_S49_snd_s31_01 = 8,
        eSE_S50_snd_s34_01 = 0, eSE_S50_snd_s52_03 = 1, eSE_S50_snd_s34_05 = 2, eSE_S50_snd_s53_01 = 3, eSE_S50_snd_s53_02 = 4,
        eSE_S50_snd_s34_02 = 5, eSE_S50_snd_s43_02 = 6, eSE_S50_snd_s26_01 = 7, eSE_S50_snd_s22_02 = 8, eSE_S50_snd_e03 = 9,
        eSE_S51_snd_s35_02 = 0, eSE_S51_snd_s4_01 = 1, eSE_S51_snd_s54_01 = 2, eSE_S51_snd_s54_02 = 3, eSE_S51_snd_s54_03 = 4, eSE_S51_snd_s54_04 = 5,
        eSE_S51_snd_s54_05 = 6, eSE_S51_snd_s26_01 = 7, eSE_S51_snd_s43_02 = 8, eSE_S51_snd_s54_06 = 9, eSE_S51_snd_s52_03 = 10, eSE_S51_snd_e03 = 11,
        eSE_S52_snd_s55_01 = 0, eSE_S52_snd_s55_02 = 1, eSE_S52_snd_s51_11 = 2, eSE_S52_snd_s31_02 = 3, eSE_S52_snd_s55_03 = 4, eSE_S52_snd_s26_01 = 5,
        eSE_S52_snd_s55_04 = 6, eSE_S52_snd_s43_02 = 7, eSE_S52_snd_s21_02 = 8, eSE_S52_snd_s55_05 = 9, eSE_S52_snd_s52_03 = 10, eSE_S52_snd_e03 = 11,
        /// <summary>
        /// Stage 53 runs from 0 to 13 across two lines, fourteen names.
        /// </summary>
        eSE_S53_snd_s53_01 = 0, eSE_S53_snd_e08 = 1, eSE_S53_snd_s4_01 = 2, eSE_S53_snd_s51_02 = 3, eSE_S53_snd_s55_04 = 4, eSE_S53_snd_s31_01 = 5, eSE_S53_snd_s45_01 = 6,
        eSE_S53_snd_s43_02 = 7, eSE_S53_snd_e03 = 8, eSE_S53_snd_s45_03 = 9, eSE_S53_snd_s34_08 = 10, eSE_S53_snd_s47_05 = 11, eSE_S53_snd_s26_01 = 12, eSE_S53_snd_s52_03 = 13,
        eSE_S54_snd_s31_08 = 0, eSE_S54_snd_s35_03 = 1, eSE_S54_snd_s34_01 = 2, eSE_S54_snd_s47_01 = 3, eSE_S54_snd_s43_02 = 4, eSE_S54_snd_s23_04 = 5, eSE_S54_snd_s26_01 = 6, eSE_S54_snd_s31_01 = 7, eSE_S54_snd_e03 = 8,
        eSE_S55_snd_s35_03 = 0, eSE_S55_snd_s31_05 = 1, eSE_S55_snd_s55_04 = 2, eSE_S55_snd_s4_01 = 3, eSE_S55_snd_s34_02 = 4, eSE_S55_snd_s62_01 = 5, eSE_S55_snd_e03 = 6,
        eSE_S56_snd_s63_01 = 0, eSE_S56_snd_s51_02 = 1, eSE_S56_snd_s31_08 = 2, eSE_S56_snd_s35_03 = 3, eSE_S56_snd_s63_02 = 4, eSE_S56_snd_s63_03 = 5, eSE_S56_snd_s32_02 = 6, eSE_S56_snd_s63_04 = 7, eSE_S56_snd_e03 = 8,
        eSE_S57_snd_s35_04 = 0, eSE_S57_snd_s35_03 = 1, eSE_S57_snd_s31_05 = 2, eSE_S57_snd_s23_04 = 3, eSE_S57_snd_s9_01 = 4,
        eSE_S57_snd_s52_02 = 5, eSE_S57_snd_s34_02 = 6, eSE_S57_snd_s34_04 = 7, eSE_S57_snd_s55_04 = 8, eSE_S57_snd_e03 = 9,
        eSE_S58_snd_s31_05 = 0, eSE_S58_snd_s65_01 = 1, eSE_S58_snd_s65_02 = 2, eSE_S58_snd_s65_03 = 3, eSE_S58_snd_s65_04 = 4, eSE_S58_snd_s65_05 = 5, eSE_S58_snd_s22_02 = 6,
        eSE_S58_snd_s51_11 = 7, eSE_S58_snd_s65_06 = 8, eSE_S58_snd_s36_02 = 9, eSE_S58_snd_s31_10 = 10, eSE_S58_snd_s31_02 = 11, eSE_S58_snd_e03 = 12,
        eSE_S59_snd_s47_05 = 0, eSE_S59_snd_s41_01 = 1, eSE_S59_snd_s44_01 = 2, eSE_S59_snd_s33_03 = 3, eSE_S59_snd_s66_01 = 4, eSE_S59_snd_s26_01 = 5, eSE_S59_snd_s45_03 = 6, eSE_S59_snd_s5_02 = 7, eSE_S59_snd_e03 = 8,
        eSE_S60_snd_s67_01 = 0, eSE_S60_snd_s67_02 = 1, eSE_S60_snd_s67_03 = 2, eSE_S60_snd_s26_01 = 3, eSE_S60_snd_s43_04 = 4, eSE_S60_snd_e03 = 5, eSE_S60_snd_s4_01 = 6,
        eSE_S61_snd_s31_08 = 0, eSE_S61_snd_s35_03 = 1, eSE_S61_snd_s68_01 = 2, eSE_S61_snd_s26_01 = 3, eSE_S61_snd_s68_02 = 4, eSE_S61_snd_s33_04 = 5, eSE_S61_snd_s34_08 = 6, eSE_S61_snd_e03 = 7, eSE_S61_snd_s33_03 = 8,
        eSE_S62_snd_s69_01 = 0, eSE_S62_snd_s69_02 = 1, eSE_S62_snd_e03 = 2, eSE_S62_snd_s31_08 = 3, eSE_S62_snd_s45_03 = 4,
        eSE_S62_snd_s31_03 = 5, eSE_S62_snd_s31_06 = 6, eSE_S62_snd_s33_05 = 7, eSE_S62_snd_e13 = 8, eSE_S62_snd_e14 = 9,
        /// <summary>
        /// Stage 63 reuses the suffixes of stage 62 in a different order: s31_03 is 0 here but 5 in
        /// stage 62.
        /// </summary>
        eSE_S63_snd_s31_03 = 0, eSE_S63_snd_s31_06 = 1, eSE_S63_snd_s45_03 = 2, eSE_S63_snd_s31_02 = 3, eSE_S63_snd_s7_05 = 4, eSE_S63_snd_s33_05 = 5, eSE_S63_snd_e13 = 6, eSE_S63_snd_e03 = 7, eSE_S63_snd_e14 = 8,
        /// <summary>
        /// s35_03 is 0 in stages 64 and 65 but 1 in stage 66.
        /// </summary>
        eSE_S64_snd_s35_03 = 0, eSE_S64_snd_s71_01 = 1, eSE_S64_snd_s31_09 = 2, eSE_S64_snd_s71_02 = 3, eSE_S64_snd_e13 = 4, eSE_S64_snd_e14 = 5, eSE_S64_snd_s33_04 = 6, eSE_S64_snd_s71_03 = 7, eSE_S64_snd_s26_01 = 8,
        eSE_S65_snd_s35_03 = 0, eSE_S65_snd_s71_01 = 1, eSE_S65_snd_s31_09 = 2, eSE_S65_snd_s72_01 = 3, eSE_S65_snd_s72_02 = 4, eSE_S65_snd_s71_03 = 5,
        eSE_S65_snd_e13 = 6, eSE_S65_snd_e14 = 7, eSE_S65_snd_s71_02 = 8, eSE_S65_snd_e03 = 9, eSE_S65_snd_s35_04 = 10,
        /// <summary>
        /// Stage 66, the last group, has five names, 0 to 4. The trailing comma after its last
        /// member is valid C#.
        /// </summary>
        eSE_S66_snd_s31_09 = 0, eSE_S66_snd_s35_03 = 1, eSE_S66_snd_s71_01 = 2, eSE_S66_snd_e13 = 3, eSE_S66_snd_e14 = 4,
    }


}
