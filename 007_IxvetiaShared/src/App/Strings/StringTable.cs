/*
 * Every public method here returns one string from a numbered table. The method's number is used
 * both as the Cache index and as the first argument to DecodeString. Each method reads its Cache
 * slot first and calls DecodeString only when that slot holds null, so the cached value is
 * returned whenever one is present. The second and third DecodeString arguments follow a chain:
 * the second argument plus the third gives the next method's second argument. For example, 1061
 * passes 10035 and 9, and 1062 passes 10044. The entries are sliced back to back from 10035 up to
 * 13235, with third arguments of 8, 9 or 10. The class is partial, so Cache and DecodeString are
 * declared in another part of StringTable, and this part depends on them taking an int index and
 * three ints.
 */
namespace App.Strings
{
    internal partial class StringTable
    {
        /// <summary>
        /// First entry in this part: it is tied to index 1061, and its second argument 10035 is
        /// where the run of DecodeString arguments begins.
        /// </summary>
        public static string GetString1061()
        {
            // The null-coalescing operator evaluates Cache[1061] once and returns it if it is not
            // null; only a null slot reaches DecodeString. Nothing here writes to Cache, and
            // nothing here locks, so two threads that both see null may each call DecodeString.
            return Cache[1061] ?? DecodeString(1061, 10035, 9);
        }
        /// <summary>
        /// Starts where 1061 ends: 10035 + 9 = 10044. Its third argument of 10 moves the next start
        /// to 10054.
        /// </summary>
        public static string GetString1062()
        {
            // The Cache index and the first DecodeString argument must always be the same number.
            // If they differed, the cached value and the decoded value would belong to different
            // entries.
            return Cache[1062] ?? DecodeString(1062, 10044, 10);
        }
        /// <summary>
        /// 10044 + 10 = 10054, so this entry follows 1062 with no gap or overlap. Its third
        /// argument of 9 gives 10063 for 1064.
        /// </summary>
        public static string GetString1063()
        {
            return Cache[1063] ?? DecodeString(1063, 10054, 9);
        }
        /// <summary>
        /// Chain check: 10054 + 9 = 10063. A change to any third argument moves the second argument
        /// of every later method by the same amount.
        /// </summary>
        public static string GetString1064()
        {
            return Cache[1064] ?? DecodeString(1064, 10063, 9);
        }
        /// <summary>
        /// 10063 + 9 = 10072, and with a third argument of 10 the next start becomes 10082.
        /// </summary>
        public static string GetString1065()
        {
            return Cache[1065] ?? DecodeString(1065, 10072, 10);
        }
        /// <summary>
        /// 10072 + 10 = 10082 for this entry. The next start is 10092.
        /// </summary>
        public static string GetString1066()
        {
            return Cache[1066] ?? DecodeString(1066, 10082, 10);
        }
        /// <summary>
        /// 10082 + 10 = 10092. A third argument of 9 gives 10101 for 1068.
        /// </summary>
        public static string GetString1067()
        {
            return Cache[1067] ?? DecodeString(1067, 10092, 9);
        }
        public static string GetString1068()
        {
            return Cache[1068] ?? DecodeString(1068, 10101, 10);
        }
        /// <summary>
        /// 10101 + 10 = 10111. Entries 1069 to 1071 each step by 9: 10111, 10120, 10129.
        /// </summary>
        public static string GetString1069()
        {
            return Cache[1069] ?? DecodeString(1069, 10111, 9);
        }
        public static string GetString1070()
        {
            return Cache[1070] ?? DecodeString(1070, 10120, 9);
        }
        public static string GetString1071()
        {
            return Cache[1071] ?? DecodeString(1071, 10129, 9);
        }
        /// <summary>
        /// 10129 + 9 = 10138. The next two entries step by 10, to 10148 and 10158.
        /// </summary>
        public static string GetString1072()
        {
            return Cache[1072] ?? DecodeString(1072, 10138, 10);
        }
        public static string GetString1073()
        {
            return Cache[1073] ?? DecodeString(1073, 10148, 10);
        }
        public static string GetString1074()
        {
            return Cache[1074] ?? DecodeString(1074, 10158, 9);
        }
        /// <summary>
        /// 10158 + 9 = 10167, then 10167 + 9 = 10176 for 1076.
        /// </summary>
        public static string GetString1075()
        {
            return Cache[1075] ?? DecodeString(1075, 10167, 9);
        }
        public static string GetString1076()
        {
            return Cache[1076] ?? DecodeString(1076, 10176, 10);
        }
        public static string GetString1077()
        {
            return Cache[1077] ?? DecodeString(1077, 10186, 9);
        }
        /// <summary>
        /// 10186 + 9 = 10195 (1077 has a width of 9), so 1078 starts at 10195 and 1079 at 10205.
        /// </summary>
        public static string GetString1078()
        {
            return Cache[1078] ?? DecodeString(1078, 10195, 10);
        }
        public static string GetString1079()
        {
            return Cache[1079] ?? DecodeString(1079, 10205, 9);
        }
        public static string GetString1080()
        {
            return Cache[1080] ?? DecodeString(1080, 10214, 10);
        }
        /// <summary>
        /// 10214 + 10 = 10224. Entries 1081 and 1082 both take 10, ending at 10244.
        /// </summary>
        public static string GetString1081()
        {
            return Cache[1081] ?? DecodeString(1081, 10224, 10);
        }
        public static string GetString1082()
        {
            return Cache[1082] ?? DecodeString(1082, 10234, 10);
        }
        public static string GetString1083()
        {
            return Cache[1083] ?? DecodeString(1083, 10244, 9);
        }
        /// <summary>
        /// 10244 + 9 = 10253 for 1084. With 10, the next start is 10263.
        /// </summary>
        public static string GetString1084()
        {
            return Cache[1084] ?? DecodeString(1084, 10253, 10);
        }
        /// <summary>
        /// This is the first entry here with a third argument of 8, the smallest in this part.
        /// 10263 + 8 = 10271, which is where 1086 starts.
        /// </summary>
        public static string GetString1085()
        {
            // Same pattern as every other entry: Cache[1085] first, and DecodeString(1085, 10263,
            // 8) only when that slot is null.
            return Cache[1085] ?? DecodeString(1085, 10263, 8);
        }
        /// <summary>
        /// Resumes a width of 10 right after the 8-wide entry: 10271, then 10281 for 1087.
        /// </summary>
        public static string GetString1086()
        {
            return Cache[1086] ?? DecodeString(1086, 10271, 10);
        }
        public static string GetString1087()
        {
            return Cache[1087] ?? DecodeString(1087, 10281, 10);
        }
        public static string GetString1088()
        {
            return Cache[1088] ?? DecodeString(1088, 10291, 10);
        }
        /// <summary>
        /// 10291 + 10 = 10301. Entries 1086 to 1091 all take 10, stepping 10271, 10281, 10291,
        /// 10301, 10311, 10321.
        /// </summary>
        public static string GetString1089()
        {
            return Cache[1089] ?? DecodeString(1089, 10301, 10);
        }
        public static string GetString1090()
        {
            return Cache[1090] ?? DecodeString(1090, 10311, 10);
        }
        public static string GetString1091()
        {
            return Cache[1091] ?? DecodeString(1091, 10321, 10);
        }
        /// <summary>
        /// 10321 + 10 = 10331 for this entry, which is 9 wide and so moves 1093 to 10340.
        /// </summary>
        public static string GetString1092()
        {
            return Cache[1092] ?? DecodeString(1092, 10331, 9);
        }
        public static string GetString1093()
        {
            return Cache[1093] ?? DecodeString(1093, 10340, 10);
        }
        public static string GetString1094()
        {
            return Cache[1094] ?? DecodeString(1094, 10350, 10);
        }
        public static string GetString1095()
        {
            return Cache[1095] ?? DecodeString(1095, 10360, 10);
        }
        /// <summary>
        /// 10360 + 10 = 10370. Entries 1093 to 1099 step by 10 up to 10400.
        /// </summary>
        public static string GetString1096()
        {
            return Cache[1096] ?? DecodeString(1096, 10370, 10);
        }
        public static string GetString1097()
        {
            return Cache[1097] ?? DecodeString(1097, 10380, 10);
        }
        public static string GetString1098()
        {
            return Cache[1098] ?? DecodeString(1098, 10390, 10);
        }
        public static string GetString1099()
        {
            return Cache[1099] ?? DecodeString(1099, 10400, 10);
        }
        /// <summary>
        /// 10400 + 10 = 10410. A width of 9 gives 10419 for 1101.
        /// </summary>
        public static string GetString1100()
        {
            return Cache[1100] ?? DecodeString(1100, 10410, 9);
        }
        public static string GetString1101()
        {
            return Cache[1101] ?? DecodeString(1101, 10419, 10);
        }
        public static string GetString1102()
        {
            return Cache[1102] ?? DecodeString(1102, 10429, 9);
        }
        /// <summary>
        /// 10429 + 9 = 10438 (1102 is 9 wide). 1103 to 1105 step by 10 to 10458.
        /// </summary>
        public static string GetString1103()
        {
            return Cache[1103] ?? DecodeString(1103, 10438, 10);
        }
        public static string GetString1104()
        {
            return Cache[1104] ?? DecodeString(1104, 10448, 10);
        }
        public static string GetString1105()
        {
            return Cache[1105] ?? DecodeString(1105, 10458, 10);
        }
        /// <summary>
        /// 10458 + 10 = 10468. Width 9, so 1107 starts at 10477.
        /// </summary>
        public static string GetString1106()
        {
            return Cache[1106] ?? DecodeString(1106, 10468, 9);
        }
        public static string GetString1107()
        {
            return Cache[1107] ?? DecodeString(1107, 10477, 10);
        }
        public static string GetString1108()
        {
            return Cache[1108] ?? DecodeString(1108, 10487, 10);
        }
        public static string GetString1109()
        {
            return Cache[1109] ?? DecodeString(1109, 10497, 10);
        }
        /// <summary>
        /// 10497 + 10 = 10507. Width 8, so 1111 starts at 10515.
        /// </summary>
        public static string GetString1110()
        {
            return Cache[1110] ?? DecodeString(1110, 10507, 8);
        }
        public static string GetString1111()
        {
            return Cache[1111] ?? DecodeString(1111, 10515, 10);
        }
        /// <summary>
        /// 10507 + 8 = 10515. Width 10, which gives 10525 for 1112.
        /// </summary>
        public static string GetString1112()
        {
            return Cache[1112] ?? DecodeString(1112, 10525, 9);
        }
        /// <summary>
        /// 10525 + 9 = 10534. This is another 8-wide entry, so 1114 lands at 10542.
        /// </summary>
        public static string GetString1113()
        {
            return Cache[1113] ?? DecodeString(1113, 10534, 8);
        }
        public static string GetString1114()
        {
            return Cache[1114] ?? DecodeString(1114, 10542, 10);
        }
        public static string GetString1115()
        {
            return Cache[1115] ?? DecodeString(1115, 10552, 10);
        }
        public static string GetString1116()
        {
            return Cache[1116] ?? DecodeString(1116, 10562, 10);
        }
        /// <summary>
        /// 10562 + 10 = 10572. Entries 1117 and 1118 are each 9 wide, so 1119 starts at 10590.
        /// </summary>
        public static string GetString1117()
        {
            return Cache[1117] ?? DecodeString(1117, 10572, 9);
        }
        public static string GetString1118()
        {
            return Cache[1118] ?? DecodeString(1118, 10581, 9);
        }
        public static string GetString1119()
        {
            return Cache[1119] ?? DecodeString(1119, 10590, 10);
        }
        public static string GetString1120()
        {
            return Cache[1120] ?? DecodeString(1120, 10600, 10);
        }
        public static string GetString1121()
        {
            return Cache[1121] ?? DecodeString(1121, 10610, 10);
        }
        /// <summary>
        /// 10610 + 10 = 10620. Width 8 gives 10628 for 1123.
        /// </summary>
        public static string GetString1122()
        {
            return Cache[1122] ?? DecodeString(1122, 10620, 8);
        }
        public static string GetString1123()
        {
            return Cache[1123] ?? DecodeString(1123, 10628, 9);
        }
        public static string GetString1124()
        {
            return Cache[1124] ?? DecodeString(1124, 10637, 9);
        }
        /// <summary>
        /// 10637 + 9 = 10646. Entries 1123 to 1126 are each 9 wide, ending at 10664.
        /// </summary>
        public static string GetString1125()
        {
            return Cache[1125] ?? DecodeString(1125, 10646, 9);
        }
        public static string GetString1126()
        {
            return Cache[1126] ?? DecodeString(1126, 10655, 9);
        }
        public static string GetString1127()
        {
            return Cache[1127] ?? DecodeString(1127, 10664, 10);
        }
        public static string GetString1128()
        {
            return Cache[1128] ?? DecodeString(1128, 10674, 10);
        }
        public static string GetString1129()
        {
            return Cache[1129] ?? DecodeString(1129, 10684, 10);
        }
        /// <summary>
        /// 10684 + 10 = 10694. Width 8 gives 10702 for 1131.
        /// </summary>
        public static string GetString1130()
        {
            return Cache[1130] ?? DecodeString(1130, 10694, 8);
        }
        public static string GetString1131()
        {
            return Cache[1131] ?? DecodeString(1131, 10702, 9);
        }
        public static string GetString1132()
        {
            return Cache[1132] ?? DecodeString(1132, 10711, 10);
        }
        public static string GetString1133()
        {
            return Cache[1133] ?? DecodeString(1133, 10721, 10);
        }
        /// <summary>
        /// 10721 + 10 = 10731. 1134 and 1135 are each 9 wide, so 1136 starts at 10749.
        /// </summary>
        public static string GetString1134()
        {
            return Cache[1134] ?? DecodeString(1134, 10731, 9);
        }
        public static string GetString1135()
        {
            return Cache[1135] ?? DecodeString(1135, 10740, 9);
        }
        public static string GetString1136()
        {
            return Cache[1136] ?? DecodeString(1136, 10749, 10);
        }
        public static string GetString1137()
        {
            return Cache[1137] ?? DecodeString(1137, 10759, 10);
        }
        public static string GetString1138()
        {
            return Cache[1138] ?? DecodeString(1138, 10769, 9);
        }
        public static string GetString1139()
        {
            return Cache[1139] ?? DecodeString(1139, 10778, 10);
        }
        /// <summary>
        /// 10778 + 10 = 10788. Widths alternate 9, 10, 9 for 1140 to 1142, ending at 10816.
        /// </summary>
        public static string GetString1140()
        {
            return Cache[1140] ?? DecodeString(1140, 10788, 9);
        }
        public static string GetString1141()
        {
            return Cache[1141] ?? DecodeString(1141, 10797, 10);
        }
        public static string GetString1142()
        {
            return Cache[1142] ?? DecodeString(1142, 10807, 9);
        }
        public static string GetString1143()
        {
            return Cache[1143] ?? DecodeString(1143, 10816, 10);
        }
        public static string GetString1144()
        {
            return Cache[1144] ?? DecodeString(1144, 10826, 10);
        }
        public static string GetString1145()
        {
            return Cache[1145] ?? DecodeString(1145, 10836, 10);
        }
        /// <summary>
        /// 10836 + 10 = 10846. Width 9 gives 10855 for 1147.
        /// </summary>
        public static string GetString1146()
        {
            return Cache[1146] ?? DecodeString(1146, 10846, 9);
        }
        public static string GetString1147()
        {
            return Cache[1147] ?? DecodeString(1147, 10855, 10);
        }
        public static string GetString1148()
        {
            return Cache[1148] ?? DecodeString(1148, 10865, 9);
        }
        public static string GetString1149()
        {
            return Cache[1149] ?? DecodeString(1149, 10874, 9);
        }
        /// <summary>
        /// 10874 + 9 = 10883. Width 10 gives 10893 for 1151.
        /// </summary>
        public static string GetString1150()
        {
            return Cache[1150] ?? DecodeString(1150, 10883, 10);
        }
        public static string GetString1151()
        {
            return Cache[1151] ?? DecodeString(1151, 10893, 9);
        }
        public static string GetString1152()
        {
            return Cache[1152] ?? DecodeString(1152, 10902, 9);
        }
        public static string GetString1153()
        {
            return Cache[1153] ?? DecodeString(1153, 10911, 10);
        }
        public static string GetString1154()
        {
            return Cache[1154] ?? DecodeString(1154, 10921, 9);
        }
        public static string GetString1155()
        {
            return Cache[1155] ?? DecodeString(1155, 10930, 10);
        }
        public static string GetString1156()
        {
            return Cache[1156] ?? DecodeString(1156, 10940, 9);
        }
        public static string GetString1157()
        {
            return Cache[1157] ?? DecodeString(1157, 10949, 10);
        }
        /// <summary>
        /// 10949 + 10 = 10959. Width 8 gives 10967 for 1159.
        /// </summary>
        public static string GetString1158()
        {
            return Cache[1158] ?? DecodeString(1158, 10959, 8);
        }
        public static string GetString1159()
        {
            return Cache[1159] ?? DecodeString(1159, 10967, 10);
        }
        public static string GetString1160()
        {
            return Cache[1160] ?? DecodeString(1160, 10977, 9);
        }
        public static string GetString1161()
        {
            return Cache[1161] ?? DecodeString(1161, 10986, 9);
        }
        public static string GetString1162()
        {
            return Cache[1162] ?? DecodeString(1162, 10995, 10);
        }
        public static string GetString1163()
        {
            return Cache[1163] ?? DecodeString(1163, 11005, 9);
        }
        /// <summary>
        /// 11005 + 9 = 11014. Width 10 gives 11024 for 1165.
        /// </summary>
        public static string GetString1164()
        {
            return Cache[1164] ?? DecodeString(1164, 11014, 10);
        }
        public static string GetString1165()
        {
            return Cache[1165] ?? DecodeString(1165, 11024, 9);
        }
        public static string GetString1166()
        {
            return Cache[1166] ?? DecodeString(1166, 11033, 9);
        }
        public static string GetString1167()
        {
            return Cache[1167] ?? DecodeString(1167, 11042, 9);
        }
        /// <summary>
        /// 11042 + 9 = 11051. Entries 1168 to 1171 each take 10, ending at 11091.
        /// </summary>
        public static string GetString1168()
        {
            return Cache[1168] ?? DecodeString(1168, 11051, 10);
        }
        public static string GetString1169()
        {
            return Cache[1169] ?? DecodeString(1169, 11061, 10);
        }
        public static string GetString1170()
        {
            return Cache[1170] ?? DecodeString(1170, 11071, 10);
        }
        public static string GetString1171()
        {
            return Cache[1171] ?? DecodeString(1171, 11081, 10);
        }
        public static string GetString1172()
        {
            return Cache[1172] ?? DecodeString(1172, 11091, 9);
        }
        public static string GetString1173()
        {
            return Cache[1173] ?? DecodeString(1173, 11100, 10);
        }
        public static string GetString1174()
        {
            return Cache[1174] ?? DecodeString(1174, 11110, 9);
        }
        public static string GetString1175()
        {
            return Cache[1175] ?? DecodeString(1175, 11119, 9);
        }
        /// <summary>
        /// 11119 + 9 = 11128. Width 10 gives 11138.
        /// </summary>
        public static string GetString1176()
        {
            return Cache[1176] ?? DecodeString(1176, 11128, 10);
        }
        public static string GetString1177()
        {
            return Cache[1177] ?? DecodeString(1177, 11138, 9);
        }
        public static string GetString1178()
        {
            return Cache[1178] ?? DecodeString(1178, 11147, 10);
        }
        public static string GetString1179()
        {
            return Cache[1179] ?? DecodeString(1179, 11157, 10);
        }
        public static string GetString1180()
        {
            return Cache[1180] ?? DecodeString(1180, 11167, 9);
        }
        public static string GetString1181()
        {
            return Cache[1181] ?? DecodeString(1181, 11176, 9);
        }
        /// <summary>
        /// 11176 + 9 = 11185. Width 9 gives 11194 for 1183.
        /// </summary>
        public static string GetString1182()
        {
            return Cache[1182] ?? DecodeString(1182, 11185, 9);
        }
        public static string GetString1183()
        {
            return Cache[1183] ?? DecodeString(1183, 11194, 10);
        }
        public static string GetString1184()
        {
            return Cache[1184] ?? DecodeString(1184, 11204, 10);
        }
        public static string GetString1185()
        {
            return Cache[1185] ?? DecodeString(1185, 11214, 10);
        }
        public static string GetString1186()
        {
            return Cache[1186] ?? DecodeString(1186, 11224, 9);
        }
        public static string GetString1187()
        {
            return Cache[1187] ?? DecodeString(1187, 11233, 10);
        }
        /// <summary>
        /// 11233 + 10 = 11243. Width 8 gives 11251 for 1189.
        /// </summary>
        public static string GetString1188()
        {
            return Cache[1188] ?? DecodeString(1188, 11243, 8);
        }
        public static string GetString1189()
        {
            return Cache[1189] ?? DecodeString(1189, 11251, 10);
        }
        public static string GetString1190()
        {
            return Cache[1190] ?? DecodeString(1190, 11261, 10);
        }
        public static string GetString1191()
        {
            return Cache[1191] ?? DecodeString(1191, 11271, 10);
        }
        /// <summary>
        /// 11271 + 10 = 11281. Width 10 gives 11291 for 1193.
        /// </summary>
        public static string GetString1192()
        {
            return Cache[1192] ?? DecodeString(1192, 11281, 10);
        }
        public static string GetString1193()
        {
            return Cache[1193] ?? DecodeString(1193, 11291, 9);
        }
        public static string GetString1194()
        {
            return Cache[1194] ?? DecodeString(1194, 11300, 10);
        }
        public static string GetString1195()
        {
            return Cache[1195] ?? DecodeString(1195, 11310, 9);
        }
        public static string GetString1196()
        {
            return Cache[1196] ?? DecodeString(1196, 11319, 10);
        }
        public static string GetString1197()
        {
            return Cache[1197] ?? DecodeString(1197, 11329, 9);
        }
        public static string GetString1198()
        {
            return Cache[1198] ?? DecodeString(1198, 11338, 10);
        }
        public static string GetString1199()
        {
            return Cache[1199] ?? DecodeString(1199, 11348, 10);
        }
        /// <summary>
        /// 11348 + 10 = 11358. Entries 1199 to 1203 each take 10, from 11348 up to 11398.
        /// </summary>
        public static string GetString1200()
        {
            return Cache[1200] ?? DecodeString(1200, 11358, 10);
        }
        public static string GetString1201()
        {
            return Cache[1201] ?? DecodeString(1201, 11368, 10);
        }
        public static string GetString1202()
        {
            return Cache[1202] ?? DecodeString(1202, 11378, 10);
        }
        public static string GetString1203()
        {
            return Cache[1203] ?? DecodeString(1203, 11388, 10);
        }
        public static string GetString1204()
        {
            return Cache[1204] ?? DecodeString(1204, 11398, 9);
        }
        public static string GetString1205()
        {
            return Cache[1205] ?? DecodeString(1205, 11407, 10);
        }
        public static string GetString1206()
        {
            return Cache[1206] ?? DecodeString(1206, 11417, 10);
        }
        /// <summary>
        /// 11417 + 10 = 11427. 1207 and 1208 are each 9 wide, so 1209 starts at 11445.
        /// </summary>
        public static string GetString1207()
        {
            return Cache[1207] ?? DecodeString(1207, 11427, 9);
        }
        public static string GetString1208()
        {
            return Cache[1208] ?? DecodeString(1208, 11436, 9);
        }
        public static string GetString1209()
        {
            return Cache[1209] ?? DecodeString(1209, 11445, 10);
        }
        public static string GetString1210()
        {
            return Cache[1210] ?? DecodeString(1210, 11455, 10);
        }
        public static string GetString1211()
        {
            return Cache[1211] ?? DecodeString(1211, 11465, 10);
        }
        public static string GetString1212()
        {
            return Cache[1212] ?? DecodeString(1212, 11475, 9);
        }
        public static string GetString1213()
        {
            return Cache[1213] ?? DecodeString(1213, 11484, 10);
        }
        public static string GetString1214()
        {
            return Cache[1214] ?? DecodeString(1214, 11494, 9);
        }
        public static string GetString1215()
        {
            return Cache[1215] ?? DecodeString(1215, 11503, 9);
        }
        public static string GetString1216()
        {
            return Cache[1216] ?? DecodeString(1216, 11512, 10);
        }
        public static string GetString1217()
        {
            return Cache[1217] ?? DecodeString(1217, 11522, 10);
        }
        public static string GetString1218()
        {
            return Cache[1218] ?? DecodeString(1218, 11532, 9);
        }
        /// <summary>
        /// 11532 + 9 = 11541. Width 8 gives 11549 for 1220.
        /// </summary>
        public static string GetString1219()
        {
            return Cache[1219] ?? DecodeString(1219, 11541, 8);
        }
        public static string GetString1220()
        {
            return Cache[1220] ?? DecodeString(1220, 11549, 9);
        }
        public static string GetString1221()
        {
            return Cache[1221] ?? DecodeString(1221, 11558, 10);
        }
        public static string GetString1222()
        {
            return Cache[1222] ?? DecodeString(1222, 11568, 10);
        }
        public static string GetString1223()
        {
            return Cache[1223] ?? DecodeString(1223, 11578, 10);
        }
        /// <summary>
        /// 11578 + 10 = 11588. Width 9 gives 11597 for 1225.
        /// </summary>
        public static string GetString1224()
        {
            return Cache[1224] ?? DecodeString(1224, 11588, 9);
        }
        public static string GetString1225()
        {
            return Cache[1225] ?? DecodeString(1225, 11597, 10);
        }
        public static string GetString1226()
        {
            return Cache[1226] ?? DecodeString(1226, 11607, 9);
        }
        public static string GetString1227()
        {
            return Cache[1227] ?? DecodeString(1227, 11616, 10);
        }
        public static string GetString1228()
        {
            return Cache[1228] ?? DecodeString(1228, 11626, 10);
        }
        public static string GetString1229()
        {
            return Cache[1229] ?? DecodeString(1229, 11636, 9);
        }
        /// <summary>
        /// 11636 + 9 = 11645. Width 9 gives 11654 for 1231.
        /// </summary>
        public static string GetString1230()
        {
            return Cache[1230] ?? DecodeString(1230, 11645, 9);
        }
        public static string GetString1231()
        {
            return Cache[1231] ?? DecodeString(1231, 11654, 10);
        }
        public static string GetString1232()
        {
            return Cache[1232] ?? DecodeString(1232, 11664, 10);
        }
        public static string GetString1233()
        {
            return Cache[1233] ?? DecodeString(1233, 11674, 10);
        }
        public static string GetString1234()
        {
            return Cache[1234] ?? DecodeString(1234, 11684, 9);
        }
        public static string GetString1235()
        {
            return Cache[1235] ?? DecodeString(1235, 11693, 10);
        }
        public static string GetString1236()
        {
            return Cache[1236] ?? DecodeString(1236, 11703, 10);
        }
        public static string GetString1237()
        {
            return Cache[1237] ?? DecodeString(1237, 11713, 10);
        }
        public static string GetString1238()
        {
            return Cache[1238] ?? DecodeString(1238, 11723, 10);
        }
        public static string GetString1239()
        {
            return Cache[1239] ?? DecodeString(1239, 11733, 9);
        }
        /// <summary>
        /// 11733 + 9 = 11742. Width 10 gives 11752 for 1241.
        /// </summary>
        public static string GetString1240()
        {
            return Cache[1240] ?? DecodeString(1240, 11742, 10);
        }
        public static string GetString1241()
        {
            return Cache[1241] ?? DecodeString(1241, 11752, 9);
        }
        public static string GetString1242()
        {
            return Cache[1242] ?? DecodeString(1242, 11761, 10);
        }
        public static string GetString1243()
        {
            return Cache[1243] ?? DecodeString(1243, 11771, 10);
        }
        public static string GetString1244()
        {
            return Cache[1244] ?? DecodeString(1244, 11781, 10);
        }
        /// <summary>
        /// 11781 + 10 = 11791. Entries 1242 to 1249 each take 10, from 11761 up to 11841.
        /// </summary>
        public static string GetString1245()
        {
            return Cache[1245] ?? DecodeString(1245, 11791, 10);
        }
        public static string GetString1246()
        {
            return Cache[1246] ?? DecodeString(1246, 11801, 10);
        }
        public static string GetString1247()
        {
            return Cache[1247] ?? DecodeString(1247, 11811, 10);
        }
        public static string GetString1248()
        {
            return Cache[1248] ?? DecodeString(1248, 11821, 10);
        }
        public static string GetString1249()
        {
            return Cache[1249] ?? DecodeString(1249, 11831, 10);
        }
        /// <summary>
        /// 11831 + 10 = 11841. 1250 and 1251 are each 9 wide, so 1252 starts at 11859.
        /// </summary>
        public static string GetString1250()
        {
            return Cache[1250] ?? DecodeString(1250, 11841, 9);
        }
        public static string GetString1251()
        {
            return Cache[1251] ?? DecodeString(1251, 11850, 9);
        }
        public static string GetString1252()
        {
            return Cache[1252] ?? DecodeString(1252, 11859, 10);
        }
        /// <summary>
        /// 11859 + 10 = 11869. Width 8 gives 11877 for 1254.
        /// </summary>
        public static string GetString1253()
        {
            return Cache[1253] ?? DecodeString(1253, 11869, 8);
        }
        public static string GetString1254()
        {
            return Cache[1254] ?? DecodeString(1254, 11877, 9);
        }
        public static string GetString1255()
        {
            return Cache[1255] ?? DecodeString(1255, 11886, 9);
        }
        /// <summary>
        /// 11886 + 9 = 11895. Width 9 gives 11904 for 1257.
        /// </summary>
        public static string GetString1256()
        {
            return Cache[1256] ?? DecodeString(1256, 11895, 9);
        }
        public static string GetString1257()
        {
            return Cache[1257] ?? DecodeString(1257, 11904, 10);
        }
        public static string GetString1258()
        {
            return Cache[1258] ?? DecodeString(1258, 11914, 10);
        }
        public static string GetString1259()
        {
            return Cache[1259] ?? DecodeString(1259, 11924, 9);
        }
        public static string GetString1260()
        {
            return Cache[1260] ?? DecodeString(1260, 11933, 10);
        }
        public static string GetString1261()
        {
            return Cache[1261] ?? DecodeString(1261, 11943, 10);
        }
        public static string GetString1262()
        {
            return Cache[1262] ?? DecodeString(1262, 11953, 10);
        }
        /// <summary>
        /// 11953 + 10 = 11963. Entries 1260 to 1268 each take 10, ending at 12023.
        /// </summary>
        public static string GetString1263()
        {
            return Cache[1263] ?? DecodeString(1263, 11963, 10);
        }
        public static string GetString1264()
        {
            return Cache[1264] ?? DecodeString(1264, 11973, 10);
        }
        public static string GetString1265()
        {
            return Cache[1265] ?? DecodeString(1265, 11983, 10);
        }
        public static string GetString1266()
        {
            return Cache[1266] ?? DecodeString(1266, 11993, 10);
        }
        public static string GetString1267()
        {
            return Cache[1267] ?? DecodeString(1267, 12003, 10);
        }
        public static string GetString1268()
        {
            return Cache[1268] ?? DecodeString(1268, 12013, 10);
        }
        public static string GetString1269()
        {
            return Cache[1269] ?? DecodeString(1269, 12023, 9);
        }
        public static string GetString1270()
        {
            return Cache[1270] ?? DecodeString(1270, 12032, 10);
        }
        /// <summary>
        /// 12032 + 10 = 12042. Width 9 gives 12051 for 1272.
        /// </summary>
        public static string GetString1271()
        {
            return Cache[1271] ?? DecodeString(1271, 12042, 9);
        }
        public static string GetString1272()
        {
            return Cache[1272] ?? DecodeString(1272, 12051, 10);
        }
        public static string GetString1273()
        {
            return Cache[1273] ?? DecodeString(1273, 12061, 10);
        }
        public static string GetString1274()
        {
            return Cache[1274] ?? DecodeString(1274, 12071, 9);
        }
        public static string GetString1275()
        {
            return Cache[1275] ?? DecodeString(1275, 12080, 10);
        }
        public static string GetString1276()
        {
            return Cache[1276] ?? DecodeString(1276, 12090, 9);
        }
        /// <summary>
        /// 12090 + 9 = 12099. Entries 1276 to 1278 are each 9 wide, so 1279 starts at 12117.
        /// </summary>
        public static string GetString1277()
        {
            return Cache[1277] ?? DecodeString(1277, 12099, 9);
        }
        public static string GetString1278()
        {
            return Cache[1278] ?? DecodeString(1278, 12108, 9);
        }
        public static string GetString1279()
        {
            return Cache[1279] ?? DecodeString(1279, 12117, 10);
        }
        public static string GetString1280()
        {
            return Cache[1280] ?? DecodeString(1280, 12127, 9);
        }
        public static string GetString1281()
        {
            return Cache[1281] ?? DecodeString(1281, 12136, 9);
        }
        public static string GetString1282()
        {
            return Cache[1282] ?? DecodeString(1282, 12145, 10);
        }
        public static string GetString1283()
        {
            return Cache[1283] ?? DecodeString(1283, 12155, 10);
        }
        public static string GetString1284()
        {
            return Cache[1284] ?? DecodeString(1284, 12165, 9);
        }
        /// <summary>
        /// 12165 + 9 = 12174. Width 9 gives 12183 for 1286.
        /// </summary>
        public static string GetString1285()
        {
            return Cache[1285] ?? DecodeString(1285, 12174, 9);
        }
        public static string GetString1286()
        {
            return Cache[1286] ?? DecodeString(1286, 12183, 10);
        }
        public static string GetString1287()
        {
            return Cache[1287] ?? DecodeString(1287, 12193, 9);
        }
        public static string GetString1288()
        {
            return Cache[1288] ?? DecodeString(1288, 12202, 9);
        }
        public static string GetString1289()
        {
            return Cache[1289] ?? DecodeString(1289, 12211, 9);
        }
        /// <summary>
        /// 12211 + 9 = 12220. Width 8 gives 12228 for 1291.
        /// </summary>
        public static string GetString1290()
        {
            return Cache[1290] ?? DecodeString(1290, 12220, 8);
        }
        public static string GetString1291()
        {
            return Cache[1291] ?? DecodeString(1291, 12228, 9);
        }
        public static string GetString1292()
        {
            return Cache[1292] ?? DecodeString(1292, 12237, 10);
        }
        public static string GetString1293()
        {
            return Cache[1293] ?? DecodeString(1293, 12247, 10);
        }
        public static string GetString1294()
        {
            return Cache[1294] ?? DecodeString(1294, 12257, 10);
        }
        public static string GetString1295()
        {
            return Cache[1295] ?? DecodeString(1295, 12267, 10);
        }
        public static string GetString1296()
        {
            return Cache[1296] ?? DecodeString(1296, 12277, 10);
        }
        public static string GetString1297()
        {
            return Cache[1297] ?? DecodeString(1297, 12287, 9);
        }
        /// <summary>
        /// 12287 + 9 = 12296. Width 8 gives 12304 for 1299.
        /// </summary>
        public static string GetString1298()
        {
            return Cache[1298] ?? DecodeString(1298, 12296, 8);
        }
        public static string GetString1299()
        {
            return Cache[1299] ?? DecodeString(1299, 12304, 9);
        }
        /// <summary>
        /// 12304 + 9 = 12313. Entries 1299 to 1302 are each 9 wide, ending at 12340.
        /// </summary>
        public static string GetString1300()
        {
            return Cache[1300] ?? DecodeString(1300, 12313, 9);
        }
        public static string GetString1301()
        {
            return Cache[1301] ?? DecodeString(1301, 12322, 9);
        }
        public static string GetString1302()
        {
            return Cache[1302] ?? DecodeString(1302, 12331, 9);
        }
        public static string GetString1303()
        {
            return Cache[1303] ?? DecodeString(1303, 12340, 10);
        }
        public static string GetString1304()
        {
            return Cache[1304] ?? DecodeString(1304, 12350, 9);
        }
        public static string GetString1305()
        {
            return Cache[1305] ?? DecodeString(1305, 12359, 10);
        }
        public static string GetString1306()
        {
            return Cache[1306] ?? DecodeString(1306, 12369, 9);
        }
        public static string GetString1307()
        {
            return Cache[1307] ?? DecodeString(1307, 12378, 9);
        }
        public static string GetString1308()
        {
            return Cache[1308] ?? DecodeString(1308, 12387, 10);
        }
        public static string GetString1309()
        {
            return Cache[1309] ?? DecodeString(1309, 12397, 10);
        }
        public static string GetString1310()
        {
            return Cache[1310] ?? DecodeString(1310, 12407, 10);
        }
        public static string GetString1311()
        {
            return Cache[1311] ?? DecodeString(1311, 12417, 9);
        }
        public static string GetString1312()
        {
            return Cache[1312] ?? DecodeString(1312, 12426, 9);
        }
        public static string GetString1313()
        {
            return Cache[1313] ?? DecodeString(1313, 12435, 9);
        }
        /// <summary>
        /// 12435 + 9 = 12444. Width 8 gives 12452 for 1315.
        /// </summary>
        public static string GetString1314()
        {
            return Cache[1314] ?? DecodeString(1314, 12444, 8);
        }
        public static string GetString1315()
        {
            return Cache[1315] ?? DecodeString(1315, 12452, 10);
        }
        public static string GetString1316()
        {
            return Cache[1316] ?? DecodeString(1316, 12462, 9);
        }
        public static string GetString1317()
        {
            return Cache[1317] ?? DecodeString(1317, 12471, 10);
        }
        public static string GetString1318()
        {
            return Cache[1318] ?? DecodeString(1318, 12481, 10);
        }
        /// <summary>
        /// 12481 + 10 = 12491. Width 8 gives 12499 for 1320.
        /// </summary>
        public static string GetString1319()
        {
            return Cache[1319] ?? DecodeString(1319, 12491, 8);
        }
        public static string GetString1320()
        {
            return Cache[1320] ?? DecodeString(1320, 12499, 9);
        }
        public static string GetString1321()
        {
            return Cache[1321] ?? DecodeString(1321, 12508, 10);
        }
        public static string GetString1322()
        {
            return Cache[1322] ?? DecodeString(1322, 12518, 9);
        }
        public static string GetString1323()
        {
            return Cache[1323] ?? DecodeString(1323, 12527, 9);
        }
        public static string GetString1324()
        {
            return Cache[1324] ?? DecodeString(1324, 12536, 10);
        }
        /// <summary>
        /// 12536 + 10 = 12546. Entries 1324 to 1328 each take 10, ending at 12586.
        /// </summary>
        public static string GetString1325()
        {
            return Cache[1325] ?? DecodeString(1325, 12546, 10);
        }
        public static string GetString1326()
        {
            return Cache[1326] ?? DecodeString(1326, 12556, 10);
        }
        public static string GetString1327()
        {
            return Cache[1327] ?? DecodeString(1327, 12566, 10);
        }
        public static string GetString1328()
        {
            return Cache[1328] ?? DecodeString(1328, 12576, 10);
        }
        public static string GetString1329()
        {
            return Cache[1329] ?? DecodeString(1329, 12586, 9);
        }
        public static string GetString1330()
        {
            return Cache[1330] ?? DecodeString(1330, 12595, 10);
        }
        public static string GetString1331()
        {
            return Cache[1331] ?? DecodeString(1331, 12605, 9);
        }
        public static string GetString1332()
        {
            return Cache[1332] ?? DecodeString(1332, 12614, 10);
        }
        public static string GetString1333()
        {
            return Cache[1333] ?? DecodeString(1333, 12624, 9);
        }
        /// <summary>
        /// 12624 + 9 = 12633. 1334 and 1335 are each 9 wide, so 1336 starts at 12651.
        /// </summary>
        public static string GetString1334()
        {
            return Cache[1334] ?? DecodeString(1334, 12633, 9);
        }
        public static string GetString1335()
        {
            return Cache[1335] ?? DecodeString(1335, 12642, 9);
        }
        public static string GetString1336()
        {
            return Cache[1336] ?? DecodeString(1336, 12651, 10);
        }
        public static string GetString1337()
        {
            return Cache[1337] ?? DecodeString(1337, 12661, 10);
        }
        public static string GetString1338()
        {
            return Cache[1338] ?? DecodeString(1338, 12671, 9);
        }
        public static string GetString1339()
        {
            return Cache[1339] ?? DecodeString(1339, 12680, 10);
        }
        public static string GetString1340()
        {
            return Cache[1340] ?? DecodeString(1340, 12690, 10);
        }
        public static string GetString1341()
        {
            return Cache[1341] ?? DecodeString(1341, 12700, 10);
        }
        /// <summary>
        /// 12700 + 10 = 12710. Entries 1339 to 1345 each take 10, ending at 12750.
        /// </summary>
        public static string GetString1342()
        {
            return Cache[1342] ?? DecodeString(1342, 12710, 10);
        }
        public static string GetString1343()
        {
            return Cache[1343] ?? DecodeString(1343, 12720, 10);
        }
        public static string GetString1344()
        {
            return Cache[1344] ?? DecodeString(1344, 12730, 10);
        }
        public static string GetString1345()
        {
            return Cache[1345] ?? DecodeString(1345, 12740, 10);
        }
        public static string GetString1346()
        {
            return Cache[1346] ?? DecodeString(1346, 12750, 9);
        }
        public static string GetString1347()
        {
            return Cache[1347] ?? DecodeString(1347, 12759, 10);
        }
        public static string GetString1348()
        {
            return Cache[1348] ?? DecodeString(1348, 12769, 9);
        }
        public static string GetString1349()
        {
            return Cache[1349] ?? DecodeString(1349, 12778, 10);
        }
        /// <summary>
        /// 12778 + 10 = 12788. Width 9 gives 12797 for 1351.
        /// </summary>
        public static string GetString1350()
        {
            return Cache[1350] ?? DecodeString(1350, 12788, 9);
        }
        public static string GetString1351()
        {
            return Cache[1351] ?? DecodeString(1351, 12797, 10);
        }
        public static string GetString1352()
        {
            return Cache[1352] ?? DecodeString(1352, 12807, 10);
        }
        public static string GetString1353()
        {
            return Cache[1353] ?? DecodeString(1353, 12817, 10);
        }
        public static string GetString1354()
        {
            return Cache[1354] ?? DecodeString(1354, 12827, 9);
        }
        public static string GetString1355()
        {
            return Cache[1355] ?? DecodeString(1355, 12836, 10);
        }
        public static string GetString1356()
        {
            return Cache[1356] ?? DecodeString(1356, 12846, 9);
        }
        public static string GetString1357()
        {
            return Cache[1357] ?? DecodeString(1357, 12855, 10);
        }
        public static string GetString1358()
        {
            return Cache[1358] ?? DecodeString(1358, 12865, 9);
        }
        /// <summary>
        /// 12865 + 9 = 12874. Width 9 gives 12883 for 1360.
        /// </summary>
        public static string GetString1359()
        {
            return Cache[1359] ?? DecodeString(1359, 12874, 9);
        }
        public static string GetString1360()
        {
            return Cache[1360] ?? DecodeString(1360, 12883, 10);
        }
        public static string GetString1361()
        {
            return Cache[1361] ?? DecodeString(1361, 12893, 9);
        }
        public static string GetString1362()
        {
            return Cache[1362] ?? DecodeString(1362, 12902, 10);
        }
        public static string GetString1363()
        {
            return Cache[1363] ?? DecodeString(1363, 12912, 9);
        }
        public static string GetString1364()
        {
            return Cache[1364] ?? DecodeString(1364, 12921, 9);
        }
        public static string GetString1365()
        {
            return Cache[1365] ?? DecodeString(1365, 12930, 10);
        }
        public static string GetString1366()
        {
            return Cache[1366] ?? DecodeString(1366, 12940, 9);
        }
        public static string GetString1367()
        {
            return Cache[1367] ?? DecodeString(1367, 12949, 10);
        }
        public static string GetString1368()
        {
            return Cache[1368] ?? DecodeString(1368, 12959, 9);
        }
        public static string GetString1369()
        {
            return Cache[1369] ?? DecodeString(1369, 12968, 10);
        }
        /// <summary>
        /// 12968 + 10 = 12978. Width 9 gives 12987 for 1371.
        /// </summary>
        public static string GetString1370()
        {
            return Cache[1370] ?? DecodeString(1370, 12978, 9);
        }
        public static string GetString1371()
        {
            return Cache[1371] ?? DecodeString(1371, 12987, 10);
        }
        public static string GetString1372()
        {
            return Cache[1372] ?? DecodeString(1372, 12997, 9);
        }
        public static string GetString1373()
        {
            return Cache[1373] ?? DecodeString(1373, 13006, 9);
        }
        /// <summary>
        /// 13006 + 9 = 13015. Width 9 gives 13024 for 1375.
        /// </summary>
        public static string GetString1374()
        {
            return Cache[1374] ?? DecodeString(1374, 13015, 9);
        }
        public static string GetString1375()
        {
            return Cache[1375] ?? DecodeString(1375, 13024, 10);
        }
        public static string GetString1376()
        {
            return Cache[1376] ?? DecodeString(1376, 13034, 10);
        }
        public static string GetString1377()
        {
            return Cache[1377] ?? DecodeString(1377, 13044, 10);
        }
        /// <summary>
        /// 13044 + 10 = 13054. Width 8 gives 13062 for 1379.
        /// </summary>
        public static string GetString1378()
        {
            return Cache[1378] ?? DecodeString(1378, 13054, 8);
        }
        public static string GetString1379()
        {
            return Cache[1379] ?? DecodeString(1379, 13062, 10);
        }
        public static string GetString1380()
        {
            return Cache[1380] ?? DecodeString(1380, 13072, 9);
        }
        public static string GetString1381()
        {
            return Cache[1381] ?? DecodeString(1381, 13081, 10);
        }
        public static string GetString1382()
        {
            return Cache[1382] ?? DecodeString(1382, 13091, 9);
        }
        public static string GetString1383()
        {
            return Cache[1383] ?? DecodeString(1383, 13100, 10);
        }
        public static string GetString1384()
        {
            return Cache[1384] ?? DecodeString(1384, 13110, 10);
        }
        public static string GetString1385()
        {
            return Cache[1385] ?? DecodeString(1385, 13120, 10);
        }
        /// <summary>
        /// 13120 + 10 = 13130. 1386 and 1387 are each 9 wide, so 1388 starts at 13148.
        /// </summary>
        public static string GetString1386()
        {
            return Cache[1386] ?? DecodeString(1386, 13130, 9);
        }
        public static string GetString1387()
        {
            return Cache[1387] ?? DecodeString(1387, 13139, 9);
        }
        public static string GetString1388()
        {
            return Cache[1388] ?? DecodeString(1388, 13148, 10);
        }
        public static string GetString1389()
        {
            return Cache[1389] ?? DecodeString(1389, 13158, 10);
        }
        public static string GetString1390()
        {
            return Cache[1390] ?? DecodeString(1390, 13168, 10);
        }
        public static string GetString1391()
        {
            return Cache[1391] ?? DecodeString(1391, 13178, 10);
        }
        public static string GetString1392()
        {
            return Cache[1392] ?? DecodeString(1392, 13188, 10);
        }
        /// <summary>
        /// 13188 + 10 = 13198. Width 8 gives 13206 for 1394.
        /// </summary>
        public static string GetString1393()
        {
            return Cache[1393] ?? DecodeString(1393, 13198, 8);
        }
        public static string GetString1394()
        {
            return Cache[1394] ?? DecodeString(1394, 13206, 10);
        }
        /// <summary>
        /// 13206 + 10 = 13216. Width 9 gives 13225 for 1396.
        /// </summary>
        public static string GetString1395()
        {
            return Cache[1395] ?? DecodeString(1395, 13216, 9);
        }
        /// <summary>
        /// Last entry here: 13216 + 9 = 13225, and its width of 10 ends the run at 13235. Cache
        /// must accept indices up to 1396 for this method to work.
        /// </summary>
        public static string GetString1396()
        {
            // On a null slot, DecodeString(1396, 13225, 10) produces the result; otherwise
            // Cache[1396] is returned as it is.
            return Cache[1396] ?? DecodeString(1396, 13225, 10);
        }
    }
}
