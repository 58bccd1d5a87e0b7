using System.Runtime.InteropServices;
using UnityEngine;

namespace App.Text
{
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	internal partial class SecretProvider
	{
		/// <summary>
		/// Every accessor in this block has the same shape. It reads the cache slot for its own
		/// index. Only when that slot is null does it call bno, passing the same index, a start
		/// position in the packed store and a length. The Auto layout and CharSet settings on the
		/// class govern instance fields and marshalling, and these accessors are static, so those
		/// settings do not affect them. This block covers indices 1089 through 1433, which is 345
		/// accessors, and their entries fill positions 14363 up to 18573.
		/// </summary>
		public static string GetString1089()
		{
			// The ?? operator tests only for null. A cached empty string is therefore returned as
			// it is and never sends the call to bno. The first argument to bno must equal the
			// index read from CachedStrings. If the two differ, the text lands in or comes from
			// another slot, and this slot stays null, so every call falls through again. The
			// entries sit back to back: each start equals the previous start plus the previous
			// length. Here 14363 + 11 = 14374, which is exactly where index 1090 begins.
			return SecretProvider.CachedStrings[1089] ?? SecretProvider.bno(1089, 14363, 11);
		}

		public static string GetString1090()
		{
			// Chain check: 14374 + 16 = 14390, the start passed for index 1091. If one length
			// changes, every later start in the block has to move by the same amount, or
			// neighbouring spans overlap or leave a gap.
			return SecretProvider.CachedStrings[1090] ?? SecretProvider.bno(1090, 14374, 16);
		}

		public static string GetString1091()
		{
			return SecretProvider.CachedStrings[1091] ?? SecretProvider.bno(1091, 14390, 14);
		}

		public static string GetString1092()
		{
			return SecretProvider.CachedStrings[1092] ?? SecretProvider.bno(1092, 14404, 11);
		}

		public static string GetString1093()
		{
			return SecretProvider.CachedStrings[1093] ?? SecretProvider.bno(1093, 14415, 8);
		}

		public static string GetString1094()
		{
			return SecretProvider.CachedStrings[1094] ?? SecretProvider.bno(1094, 14423, 6);
		}

		public static string GetString1095()
		{
			return SecretProvider.CachedStrings[1095] ?? SecretProvider.bno(1095, 14429, 10);
		}

		public static string GetString1096()
		{
			return SecretProvider.CachedStrings[1096] ?? SecretProvider.bno(1096, 14439, 10);
		}

		public static string GetString1097()
		{
			return SecretProvider.CachedStrings[1097] ?? SecretProvider.bno(1097, 14449, 7);
		}

		public static string GetString1098()
		{
			return SecretProvider.CachedStrings[1098] ?? SecretProvider.bno(1098, 14456, 7);
		}

		public static string GetString1099()
		{
			return SecretProvider.CachedStrings[1099] ?? SecretProvider.bno(1099, 14463, 8);
		}

		public static string GetString1100()
		{
			return SecretProvider.CachedStrings[1100] ?? SecretProvider.bno(1100, 14471, 16);
		}

		public static string GetString1101()
		{
			return SecretProvider.CachedStrings[1101] ?? SecretProvider.bno(1101, 14487, 7);
		}

		public static string GetString1102()
		{
			return SecretProvider.CachedStrings[1102] ?? SecretProvider.bno(1102, 14494, 13);
		}

		public static string GetString1103()
		{
			return SecretProvider.CachedStrings[1103] ?? SecretProvider.bno(1103, 14507, 5);
		}

		public static string GetString1104()
		{
			return SecretProvider.CachedStrings[1104] ?? SecretProvider.bno(1104, 14512, 12);
		}

		public static string GetString1105()
		{
			return SecretProvider.CachedStrings[1105] ?? SecretProvider.bno(1105, 14524, 6);
		}

		public static string GetString1106()
		{
			return SecretProvider.CachedStrings[1106] ?? SecretProvider.bno(1106, 14530, 15);
		}

		public static string GetString1107()
		{
			return SecretProvider.CachedStrings[1107] ?? SecretProvider.bno(1107, 14545, 10);
		}

		public static string GetString1108()
		{
			return SecretProvider.CachedStrings[1108] ?? SecretProvider.bno(1108, 14555, 14);
		}

		public static string GetString1109()
		{
			return SecretProvider.CachedStrings[1109] ?? SecretProvider.bno(1109, 14569, 19);
		}

		public static string GetString1110()
		{
			return SecretProvider.CachedStrings[1110] ?? SecretProvider.bno(1110, 14588, 17);
		}

		public static string GetString1111()
		{
			return SecretProvider.CachedStrings[1111] ?? SecretProvider.bno(1111, 14605, 13);
		}

		public static string GetString1112()
		{
			return SecretProvider.CachedStrings[1112] ?? SecretProvider.bno(1112, 14618, 12);
		}

		public static string GetString1113()
		{
			return SecretProvider.CachedStrings[1113] ?? SecretProvider.bno(1113, 14630, 10);
		}

		public static string GetString1114()
		{
			return SecretProvider.CachedStrings[1114] ?? SecretProvider.bno(1114, 14640, 5);
		}

		public static string GetString1115()
		{
			return SecretProvider.CachedStrings[1115] ?? SecretProvider.bno(1115, 14645, 9);
		}

		/// <summary>
		/// A three-unit entry: 14654 + 3 = 14657, the start for index 1117. Index 1125 is also
		/// three units long: 14729 + 3 = 14732.
		/// </summary>
		public static string GetString1116()
		{
			return SecretProvider.CachedStrings[1116] ?? SecretProvider.bno(1116, 14654, 3);
		}

		public static string GetString1117()
		{
			return SecretProvider.CachedStrings[1117] ?? SecretProvider.bno(1117, 14657, 5);
		}

		public static string GetString1118()
		{
			return SecretProvider.CachedStrings[1118] ?? SecretProvider.bno(1118, 14662, 14);
		}

		public static string GetString1119()
		{
			return SecretProvider.CachedStrings[1119] ?? SecretProvider.bno(1119, 14676, 7);
		}

		public static string GetString1120()
		{
			return SecretProvider.CachedStrings[1120] ?? SecretProvider.bno(1120, 14683, 12);
		}

		public static string GetString1121()
		{
			return SecretProvider.CachedStrings[1121] ?? SecretProvider.bno(1121, 14695, 13);
		}

		public static string GetString1122()
		{
			return SecretProvider.CachedStrings[1122] ?? SecretProvider.bno(1122, 14708, 5);
		}

		public static string GetString1123()
		{
			return SecretProvider.CachedStrings[1123] ?? SecretProvider.bno(1123, 14713, 8);
		}

		public static string GetString1124()
		{
			return SecretProvider.CachedStrings[1124] ?? SecretProvider.bno(1124, 14721, 8);
		}

		public static string GetString1125()
		{
			return SecretProvider.CachedStrings[1125] ?? SecretProvider.bno(1125, 14729, 3);
		}

		public static string GetString1126()
		{
			return SecretProvider.CachedStrings[1126] ?? SecretProvider.bno(1126, 14732, 17);
		}

		public static string GetString1127()
		{
			return SecretProvider.CachedStrings[1127] ?? SecretProvider.bno(1127, 14749, 15);
		}

		public static string GetString1128()
		{
			return SecretProvider.CachedStrings[1128] ?? SecretProvider.bno(1128, 14764, 11);
		}

		/// <summary>
		/// Indices 1129 through 1132 are four one-unit entries in a row, at 14775, 14776, 14777 and
		/// 14778. Index 1133 then starts at 14779. The cache check and the fallback work the same
		/// way no matter how short the entry is.
		/// </summary>
		public static string GetString1129()
		{
			return SecretProvider.CachedStrings[1129] ?? SecretProvider.bno(1129, 14775, 1);
		}

		public static string GetString1130()
		{
			return SecretProvider.CachedStrings[1130] ?? SecretProvider.bno(1130, 14776, 1);
		}

		public static string GetString1131()
		{
			return SecretProvider.CachedStrings[1131] ?? SecretProvider.bno(1131, 14777, 1);
		}

		public static string GetString1132()
		{
			return SecretProvider.CachedStrings[1132] ?? SecretProvider.bno(1132, 14778, 1);
		}

		public static string GetString1133()
		{
			return SecretProvider.CachedStrings[1133] ?? SecretProvider.bno(1133, 14779, 18);
		}

		public static string GetString1134()
		{
			return SecretProvider.CachedStrings[1134] ?? SecretProvider.bno(1134, 14797, 5);
		}

		public static string GetString1135()
		{
			return SecretProvider.CachedStrings[1135] ?? SecretProvider.bno(1135, 14802, 16);
		}

		public static string GetString1136()
		{
			return SecretProvider.CachedStrings[1136] ?? SecretProvider.bno(1136, 14818, 16);
		}

		public static string GetString1137()
		{
			return SecretProvider.CachedStrings[1137] ?? SecretProvider.bno(1137, 14834, 12);
		}

		public static string GetString1138()
		{
			return SecretProvider.CachedStrings[1138] ?? SecretProvider.bno(1138, 14846, 8);
		}

		public static string GetString1139()
		{
			return SecretProvider.CachedStrings[1139] ?? SecretProvider.bno(1139, 14854, 15);
		}

		public static string GetString1140()
		{
			return SecretProvider.CachedStrings[1140] ?? SecretProvider.bno(1140, 14869, 4);
		}

		public static string GetString1141()
		{
			return SecretProvider.CachedStrings[1141] ?? SecretProvider.bno(1141, 14873, 11);
		}

		public static string GetString1142()
		{
			return SecretProvider.CachedStrings[1142] ?? SecretProvider.bno(1142, 14884, 12);
		}

		public static string GetString1143()
		{
			return SecretProvider.CachedStrings[1143] ?? SecretProvider.bno(1143, 14896, 21);
		}

		public static string GetString1144()
		{
			return SecretProvider.CachedStrings[1144] ?? SecretProvider.bno(1144, 14917, 13);
		}

		public static string GetString1145()
		{
			return SecretProvider.CachedStrings[1145] ?? SecretProvider.bno(1145, 14930, 13);
		}

		public static string GetString1146()
		{
			return SecretProvider.CachedStrings[1146] ?? SecretProvider.bno(1146, 14943, 13);
		}

		public static string GetString1147()
		{
			return SecretProvider.CachedStrings[1147] ?? SecretProvider.bno(1147, 14956, 12);
		}

		public static string GetString1148()
		{
			return SecretProvider.CachedStrings[1148] ?? SecretProvider.bno(1148, 14968, 10);
		}

		public static string GetString1149()
		{
			return SecretProvider.CachedStrings[1149] ?? SecretProvider.bno(1149, 14978, 11);
		}

		public static string GetString1150()
		{
			return SecretProvider.CachedStrings[1150] ?? SecretProvider.bno(1150, 14989, 13);
		}

		public static string GetString1151()
		{
			return SecretProvider.CachedStrings[1151] ?? SecretProvider.bno(1151, 15002, 12);
		}

		public static string GetString1152()
		{
			return SecretProvider.CachedStrings[1152] ?? SecretProvider.bno(1152, 15014, 10);
		}

		public static string GetString1153()
		{
			return SecretProvider.CachedStrings[1153] ?? SecretProvider.bno(1153, 15024, 10);
		}

		public static string GetString1154()
		{
			return SecretProvider.CachedStrings[1154] ?? SecretProvider.bno(1154, 15034, 19);
		}

		public static string GetString1155()
		{
			return SecretProvider.CachedStrings[1155] ?? SecretProvider.bno(1155, 15053, 8);
		}

		public static string GetString1156()
		{
			return SecretProvider.CachedStrings[1156] ?? SecretProvider.bno(1156, 15061, 14);
		}

		public static string GetString1157()
		{
			return SecretProvider.CachedStrings[1157] ?? SecretProvider.bno(1157, 15075, 12);
		}

		public static string GetString1158()
		{
			return SecretProvider.CachedStrings[1158] ?? SecretProvider.bno(1158, 15087, 22);
		}

		/// <summary>
		/// One of the two longest entries in this block, at 25 units: 15109 + 25 = 15134, the start
		/// for index 1160.
		/// </summary>
		public static string GetString1159()
		{
			return SecretProvider.CachedStrings[1159] ?? SecretProvider.bno(1159, 15109, 25);
		}

		public static string GetString1160()
		{
			return SecretProvider.CachedStrings[1160] ?? SecretProvider.bno(1160, 15134, 14);
		}

		public static string GetString1161()
		{
			return SecretProvider.CachedStrings[1161] ?? SecretProvider.bno(1161, 15148, 18);
		}

		public static string GetString1162()
		{
			return SecretProvider.CachedStrings[1162] ?? SecretProvider.bno(1162, 15166, 19);
		}

		public static string GetString1163()
		{
			return SecretProvider.CachedStrings[1163] ?? SecretProvider.bno(1163, 15185, 16);
		}

		public static string GetString1164()
		{
			return SecretProvider.CachedStrings[1164] ?? SecretProvider.bno(1164, 15201, 18);
		}

		public static string GetString1165()
		{
			return SecretProvider.CachedStrings[1165] ?? SecretProvider.bno(1165, 15219, 18);
		}

		public static string GetString1166()
		{
			return SecretProvider.CachedStrings[1166] ?? SecretProvider.bno(1166, 15237, 14);
		}

		public static string GetString1167()
		{
			return SecretProvider.CachedStrings[1167] ?? SecretProvider.bno(1167, 15251, 14);
		}

		public static string GetString1168()
		{
			return SecretProvider.CachedStrings[1168] ?? SecretProvider.bno(1168, 15265, 11);
		}

		public static string GetString1169()
		{
			return SecretProvider.CachedStrings[1169] ?? SecretProvider.bno(1169, 15276, 11);
		}

		public static string GetString1170()
		{
			return SecretProvider.CachedStrings[1170] ?? SecretProvider.bno(1170, 15287, 11);
		}

		public static string GetString1171()
		{
			return SecretProvider.CachedStrings[1171] ?? SecretProvider.bno(1171, 15298, 14);
		}

		public static string GetString1172()
		{
			return SecretProvider.CachedStrings[1172] ?? SecretProvider.bno(1172, 15312, 6);
		}

		public static string GetString1173()
		{
			return SecretProvider.CachedStrings[1173] ?? SecretProvider.bno(1173, 15318, 4);
		}

		public static string GetString1174()
		{
			return SecretProvider.CachedStrings[1174] ?? SecretProvider.bno(1174, 15322, 16);
		}

		public static string GetString1175()
		{
			return SecretProvider.CachedStrings[1175] ?? SecretProvider.bno(1175, 15338, 9);
		}

		public static string GetString1176()
		{
			return SecretProvider.CachedStrings[1176] ?? SecretProvider.bno(1176, 15347, 14);
		}

		public static string GetString1177()
		{
			return SecretProvider.CachedStrings[1177] ?? SecretProvider.bno(1177, 15361, 9);
		}

		public static string GetString1178()
		{
			return SecretProvider.CachedStrings[1178] ?? SecretProvider.bno(1178, 15370, 10);
		}

		public static string GetString1179()
		{
			return SecretProvider.CachedStrings[1179] ?? SecretProvider.bno(1179, 15380, 16);
		}

		public static string GetString1180()
		{
			return SecretProvider.CachedStrings[1180] ?? SecretProvider.bno(1180, 15396, 20);
		}

		public static string GetString1181()
		{
			return SecretProvider.CachedStrings[1181] ?? SecretProvider.bno(1181, 15416, 18);
		}

		public static string GetString1182()
		{
			return SecretProvider.CachedStrings[1182] ?? SecretProvider.bno(1182, 15434, 15);
		}

		public static string GetString1183()
		{
			return SecretProvider.CachedStrings[1183] ?? SecretProvider.bno(1183, 15449, 4);
		}

		public static string GetString1184()
		{
			return SecretProvider.CachedStrings[1184] ?? SecretProvider.bno(1184, 15453, 9);
		}

		public static string GetString1185()
		{
			return SecretProvider.CachedStrings[1185] ?? SecretProvider.bno(1185, 15462, 18);
		}

		public static string GetString1186()
		{
			return SecretProvider.CachedStrings[1186] ?? SecretProvider.bno(1186, 15480, 17);
		}

		public static string GetString1187()
		{
			return SecretProvider.CachedStrings[1187] ?? SecretProvider.bno(1187, 15497, 12);
		}

		public static string GetString1188()
		{
			return SecretProvider.CachedStrings[1188] ?? SecretProvider.bno(1188, 15509, 9);
		}

		public static string GetString1189()
		{
			return SecretProvider.CachedStrings[1189] ?? SecretProvider.bno(1189, 15518, 14);
		}

		public static string GetString1190()
		{
			return SecretProvider.CachedStrings[1190] ?? SecretProvider.bno(1190, 15532, 9);
		}

		public static string GetString1191()
		{
			return SecretProvider.CachedStrings[1191] ?? SecretProvider.bno(1191, 15541, 8);
		}

		public static string GetString1192()
		{
			return SecretProvider.CachedStrings[1192] ?? SecretProvider.bno(1192, 15549, 13);
		}

		public static string GetString1193()
		{
			return SecretProvider.CachedStrings[1193] ?? SecretProvider.bno(1193, 15562, 15);
		}

		/// <summary>
		/// The other 25-unit entry: 15577 + 25 = 15602, where index 1195 begins.
		/// </summary>
		public static string GetString1194()
		{
			return SecretProvider.CachedStrings[1194] ?? SecretProvider.bno(1194, 15577, 25);
		}

		public static string GetString1195()
		{
			return SecretProvider.CachedStrings[1195] ?? SecretProvider.bno(1195, 15602, 21);
		}

		public static string GetString1196()
		{
			return SecretProvider.CachedStrings[1196] ?? SecretProvider.bno(1196, 15623, 22);
		}

		public static string GetString1197()
		{
			return SecretProvider.CachedStrings[1197] ?? SecretProvider.bno(1197, 15645, 9);
		}

		public static string GetString1198()
		{
			return SecretProvider.CachedStrings[1198] ?? SecretProvider.bno(1198, 15654, 6);
		}

		public static string GetString1199()
		{
			return SecretProvider.CachedStrings[1199] ?? SecretProvider.bno(1199, 15660, 6);
		}

		/// <summary>
		/// Mid-block chain check: 15666 + 12 = 15678, the start for index 1201. Starts are plain
		/// sums of earlier lengths, so one wrong value here would shift the start of every later
		/// index in this block.
		/// </summary>
		public static string GetString1200()
		{
			return SecretProvider.CachedStrings[1200] ?? SecretProvider.bno(1200, 15666, 12);
		}

		public static string GetString1201()
		{
			return SecretProvider.CachedStrings[1201] ?? SecretProvider.bno(1201, 15678, 17);
		}

		public static string GetString1202()
		{
			return SecretProvider.CachedStrings[1202] ?? SecretProvider.bno(1202, 15695, 16);
		}

		public static string GetString1203()
		{
			return SecretProvider.CachedStrings[1203] ?? SecretProvider.bno(1203, 15711, 9);
		}

		public static string GetString1204()
		{
			return SecretProvider.CachedStrings[1204] ?? SecretProvider.bno(1204, 15720, 15);
		}

		public static string GetString1205()
		{
			return SecretProvider.CachedStrings[1205] ?? SecretProvider.bno(1205, 15735, 18);
		}

		public static string GetString1206()
		{
			return SecretProvider.CachedStrings[1206] ?? SecretProvider.bno(1206, 15753, 14);
		}

		public static string GetString1207()
		{
			return SecretProvider.CachedStrings[1207] ?? SecretProvider.bno(1207, 15767, 15);
		}

		public static string GetString1208()
		{
			return SecretProvider.CachedStrings[1208] ?? SecretProvider.bno(1208, 15782, 9);
		}

		public static string GetString1209()
		{
			return SecretProvider.CachedStrings[1209] ?? SecretProvider.bno(1209, 15791, 10);
		}

		public static string GetString1210()
		{
			return SecretProvider.CachedStrings[1210] ?? SecretProvider.bno(1210, 15801, 7);
		}

		public static string GetString1211()
		{
			return SecretProvider.CachedStrings[1211] ?? SecretProvider.bno(1211, 15808, 10);
		}

		public static string GetString1212()
		{
			return SecretProvider.CachedStrings[1212] ?? SecretProvider.bno(1212, 15818, 16);
		}

		public static string GetString1213()
		{
			return SecretProvider.CachedStrings[1213] ?? SecretProvider.bno(1213, 15834, 13);
		}

		public static string GetString1214()
		{
			return SecretProvider.CachedStrings[1214] ?? SecretProvider.bno(1214, 15847, 13);
		}

		public static string GetString1215()
		{
			return SecretProvider.CachedStrings[1215] ?? SecretProvider.bno(1215, 15860, 10);
		}

		public static string GetString1216()
		{
			return SecretProvider.CachedStrings[1216] ?? SecretProvider.bno(1216, 15870, 18);
		}

		public static string GetString1217()
		{
			return SecretProvider.CachedStrings[1217] ?? SecretProvider.bno(1217, 15888, 10);
		}

		public static string GetString1218()
		{
			return SecretProvider.CachedStrings[1218] ?? SecretProvider.bno(1218, 15898, 6);
		}

		public static string GetString1219()
		{
			return SecretProvider.CachedStrings[1219] ?? SecretProvider.bno(1219, 15904, 8);
		}

		public static string GetString1220()
		{
			return SecretProvider.CachedStrings[1220] ?? SecretProvider.bno(1220, 15912, 5);
		}

		public static string GetString1221()
		{
			return SecretProvider.CachedStrings[1221] ?? SecretProvider.bno(1221, 15917, 4);
		}

		/// <summary>
		/// The shortest entry in this block that is longer than one unit: 15921 + 2 = 15923, the
		/// start for index 1223.
		/// </summary>
		public static string GetString1222()
		{
			return SecretProvider.CachedStrings[1222] ?? SecretProvider.bno(1222, 15921, 2);
		}

		public static string GetString1223()
		{
			return SecretProvider.CachedStrings[1223] ?? SecretProvider.bno(1223, 15923, 18);
		}

		public static string GetString1224()
		{
			return SecretProvider.CachedStrings[1224] ?? SecretProvider.bno(1224, 15941, 4);
		}

		public static string GetString1225()
		{
			return SecretProvider.CachedStrings[1225] ?? SecretProvider.bno(1225, 15945, 13);
		}

		public static string GetString1226()
		{
			return SecretProvider.CachedStrings[1226] ?? SecretProvider.bno(1226, 15958, 17);
		}

		public static string GetString1227()
		{
			return SecretProvider.CachedStrings[1227] ?? SecretProvider.bno(1227, 15975, 13);
		}

		public static string GetString1228()
		{
			return SecretProvider.CachedStrings[1228] ?? SecretProvider.bno(1228, 15988, 7);
		}

		public static string GetString1229()
		{
			return SecretProvider.CachedStrings[1229] ?? SecretProvider.bno(1229, 15995, 19);
		}

		public static string GetString1230()
		{
			return SecretProvider.CachedStrings[1230] ?? SecretProvider.bno(1230, 16014, 11);
		}

		public static string GetString1231()
		{
			return SecretProvider.CachedStrings[1231] ?? SecretProvider.bno(1231, 16025, 10);
		}

		public static string GetString1232()
		{
			return SecretProvider.CachedStrings[1232] ?? SecretProvider.bno(1232, 16035, 20);
		}

		public static string GetString1233()
		{
			return SecretProvider.CachedStrings[1233] ?? SecretProvider.bno(1233, 16055, 10);
		}

		public static string GetString1234()
		{
			return SecretProvider.CachedStrings[1234] ?? SecretProvider.bno(1234, 16065, 12);
		}

		public static string GetString1235()
		{
			return SecretProvider.CachedStrings[1235] ?? SecretProvider.bno(1235, 16077, 17);
		}

		public static string GetString1236()
		{
			return SecretProvider.CachedStrings[1236] ?? SecretProvider.bno(1236, 16094, 16);
		}

		public static string GetString1237()
		{
			return SecretProvider.CachedStrings[1237] ?? SecretProvider.bno(1237, 16110, 7);
		}

		public static string GetString1238()
		{
			return SecretProvider.CachedStrings[1238] ?? SecretProvider.bno(1238, 16117, 8);
		}

		public static string GetString1239()
		{
			return SecretProvider.CachedStrings[1239] ?? SecretProvider.bno(1239, 16125, 8);
		}

		public static string GetString1240()
		{
			return SecretProvider.CachedStrings[1240] ?? SecretProvider.bno(1240, 16133, 9);
		}

		public static string GetString1241()
		{
			return SecretProvider.CachedStrings[1241] ?? SecretProvider.bno(1241, 16142, 6);
		}

		public static string GetString1242()
		{
			return SecretProvider.CachedStrings[1242] ?? SecretProvider.bno(1242, 16148, 9);
		}

		public static string GetString1243()
		{
			return SecretProvider.CachedStrings[1243] ?? SecretProvider.bno(1243, 16157, 18);
		}

		public static string GetString1244()
		{
			return SecretProvider.CachedStrings[1244] ?? SecretProvider.bno(1244, 16175, 13);
		}

		public static string GetString1245()
		{
			return SecretProvider.CachedStrings[1245] ?? SecretProvider.bno(1245, 16188, 13);
		}

		public static string GetString1246()
		{
			return SecretProvider.CachedStrings[1246] ?? SecretProvider.bno(1246, 16201, 14);
		}

		public static string GetString1247()
		{
			return SecretProvider.CachedStrings[1247] ?? SecretProvider.bno(1247, 16215, 20);
		}

		public static string GetString1248()
		{
			return SecretProvider.CachedStrings[1248] ?? SecretProvider.bno(1248, 16235, 16);
		}

		public static string GetString1249()
		{
			return SecretProvider.CachedStrings[1249] ?? SecretProvider.bno(1249, 16251, 19);
		}

		public static string GetString1250()
		{
			return SecretProvider.CachedStrings[1250] ?? SecretProvider.bno(1250, 16270, 18);
		}

		public static string GetString1251()
		{
			return SecretProvider.CachedStrings[1251] ?? SecretProvider.bno(1251, 16288, 18);
		}

		public static string GetString1252()
		{
			return SecretProvider.CachedStrings[1252] ?? SecretProvider.bno(1252, 16306, 15);
		}

		public static string GetString1253()
		{
			return SecretProvider.CachedStrings[1253] ?? SecretProvider.bno(1253, 16321, 12);
		}

		public static string GetString1254()
		{
			return SecretProvider.CachedStrings[1254] ?? SecretProvider.bno(1254, 16333, 18);
		}

		public static string GetString1255()
		{
			return SecretProvider.CachedStrings[1255] ?? SecretProvider.bno(1255, 16351, 8);
		}

		public static string GetString1256()
		{
			return SecretProvider.CachedStrings[1256] ?? SecretProvider.bno(1256, 16359, 10);
		}

		public static string GetString1257()
		{
			return SecretProvider.CachedStrings[1257] ?? SecretProvider.bno(1257, 16369, 12);
		}

		public static string GetString1258()
		{
			return SecretProvider.CachedStrings[1258] ?? SecretProvider.bno(1258, 16381, 14);
		}

		public static string GetString1259()
		{
			return SecretProvider.CachedStrings[1259] ?? SecretProvider.bno(1259, 16395, 24);
		}

		public static string GetString1260()
		{
			return SecretProvider.CachedStrings[1260] ?? SecretProvider.bno(1260, 16419, 20);
		}

		/// <summary>
		/// Chain check: 16439 + 11 = 16450, the start for index 1262.
		/// </summary>
		public static string GetString1261()
		{
			return SecretProvider.CachedStrings[1261] ?? SecretProvider.bno(1261, 16439, 11);
		}

		public static string GetString1262()
		{
			return SecretProvider.CachedStrings[1262] ?? SecretProvider.bno(1262, 16450, 16);
		}

		public static string GetString1263()
		{
			return SecretProvider.CachedStrings[1263] ?? SecretProvider.bno(1263, 16466, 21);
		}

		public static string GetString1264()
		{
			return SecretProvider.CachedStrings[1264] ?? SecretProvider.bno(1264, 16487, 7);
		}

		public static string GetString1265()
		{
			return SecretProvider.CachedStrings[1265] ?? SecretProvider.bno(1265, 16494, 7);
		}

		public static string GetString1266()
		{
			return SecretProvider.CachedStrings[1266] ?? SecretProvider.bno(1266, 16501, 17);
		}

		public static string GetString1267()
		{
			return SecretProvider.CachedStrings[1267] ?? SecretProvider.bno(1267, 16518, 18);
		}

		public static string GetString1268()
		{
			return SecretProvider.CachedStrings[1268] ?? SecretProvider.bno(1268, 16536, 20);
		}

		public static string GetString1269()
		{
			return SecretProvider.CachedStrings[1269] ?? SecretProvider.bno(1269, 16556, 15);
		}

		public static string GetString1270()
		{
			return SecretProvider.CachedStrings[1270] ?? SecretProvider.bno(1270, 16571, 11);
		}

		public static string GetString1271()
		{
			return SecretProvider.CachedStrings[1271] ?? SecretProvider.bno(1271, 16582, 12);
		}

		public static string GetString1272()
		{
			return SecretProvider.CachedStrings[1272] ?? SecretProvider.bno(1272, 16594, 11);
		}

		public static string GetString1273()
		{
			return SecretProvider.CachedStrings[1273] ?? SecretProvider.bno(1273, 16605, 12);
		}

		public static string GetString1274()
		{
			return SecretProvider.CachedStrings[1274] ?? SecretProvider.bno(1274, 16617, 16);
		}

		public static string GetString1275()
		{
			return SecretProvider.CachedStrings[1275] ?? SecretProvider.bno(1275, 16633, 19);
		}

		public static string GetString1276()
		{
			return SecretProvider.CachedStrings[1276] ?? SecretProvider.bno(1276, 16652, 10);
		}

		public static string GetString1277()
		{
			return SecretProvider.CachedStrings[1277] ?? SecretProvider.bno(1277, 16662, 6);
		}

		public static string GetString1278()
		{
			return SecretProvider.CachedStrings[1278] ?? SecretProvider.bno(1278, 16668, 18);
		}

		public static string GetString1279()
		{
			return SecretProvider.CachedStrings[1279] ?? SecretProvider.bno(1279, 16686, 15);
		}

		public static string GetString1280()
		{
			return SecretProvider.CachedStrings[1280] ?? SecretProvider.bno(1280, 16701, 15);
		}

		public static string GetString1281()
		{
			return SecretProvider.CachedStrings[1281] ?? SecretProvider.bno(1281, 16716, 23);
		}

		public static string GetString1282()
		{
			return SecretProvider.CachedStrings[1282] ?? SecretProvider.bno(1282, 16739, 11);
		}

		public static string GetString1283()
		{
			return SecretProvider.CachedStrings[1283] ?? SecretProvider.bno(1283, 16750, 17);
		}

		public static string GetString1284()
		{
			return SecretProvider.CachedStrings[1284] ?? SecretProvider.bno(1284, 16767, 18);
		}

		public static string GetString1285()
		{
			return SecretProvider.CachedStrings[1285] ?? SecretProvider.bno(1285, 16785, 16);
		}

		public static string GetString1286()
		{
			return SecretProvider.CachedStrings[1286] ?? SecretProvider.bno(1286, 16801, 10);
		}

		public static string GetString1287()
		{
			return SecretProvider.CachedStrings[1287] ?? SecretProvider.bno(1287, 16811, 18);
		}

		/// <summary>
		/// A 24-unit entry: 16829 + 24 = 16853, the start for index 1289. Index 1259 has the same
		/// length: 16395 + 24 = 16419.
		/// </summary>
		public static string GetString1288()
		{
			return SecretProvider.CachedStrings[1288] ?? SecretProvider.bno(1288, 16829, 24);
		}

		public static string GetString1289()
		{
			return SecretProvider.CachedStrings[1289] ?? SecretProvider.bno(1289, 16853, 11);
		}

		public static string GetString1290()
		{
			return SecretProvider.CachedStrings[1290] ?? SecretProvider.bno(1290, 16864, 20);
		}

		public static string GetString1291()
		{
			return SecretProvider.CachedStrings[1291] ?? SecretProvider.bno(1291, 16884, 18);
		}

		public static string GetString1292()
		{
			return SecretProvider.CachedStrings[1292] ?? SecretProvider.bno(1292, 16902, 18);
		}

		public static string GetString1293()
		{
			return SecretProvider.CachedStrings[1293] ?? SecretProvider.bno(1293, 16920, 13);
		}

		public static string GetString1294()
		{
			return SecretProvider.CachedStrings[1294] ?? SecretProvider.bno(1294, 16933, 17);
		}

		public static string GetString1295()
		{
			return SecretProvider.CachedStrings[1295] ?? SecretProvider.bno(1295, 16950, 17);
		}

		public static string GetString1296()
		{
			return SecretProvider.CachedStrings[1296] ?? SecretProvider.bno(1296, 16967, 12);
		}

		public static string GetString1297()
		{
			return SecretProvider.CachedStrings[1297] ?? SecretProvider.bno(1297, 16979, 20);
		}

		public static string GetString1298()
		{
			return SecretProvider.CachedStrings[1298] ?? SecretProvider.bno(1298, 16999, 20);
		}

		public static string GetString1299()
		{
			return SecretProvider.CachedStrings[1299] ?? SecretProvider.bno(1299, 17019, 12);
		}

		/// <summary>
		/// Chain check: 17031 + 12 = 17043, the start for index 1301.
		/// </summary>
		public static string GetString1300()
		{
			return SecretProvider.CachedStrings[1300] ?? SecretProvider.bno(1300, 17031, 12);
		}

		public static string GetString1301()
		{
			return SecretProvider.CachedStrings[1301] ?? SecretProvider.bno(1301, 17043, 18);
		}

		public static string GetString1302()
		{
			return SecretProvider.CachedStrings[1302] ?? SecretProvider.bno(1302, 17061, 11);
		}

		public static string GetString1303()
		{
			return SecretProvider.CachedStrings[1303] ?? SecretProvider.bno(1303, 17072, 8);
		}

		public static string GetString1304()
		{
			return SecretProvider.CachedStrings[1304] ?? SecretProvider.bno(1304, 17080, 8);
		}

		public static string GetString1305()
		{
			return SecretProvider.CachedStrings[1305] ?? SecretProvider.bno(1305, 17088, 13);
		}

		public static string GetString1306()
		{
			return SecretProvider.CachedStrings[1306] ?? SecretProvider.bno(1306, 17101, 8);
		}

		public static string GetString1307()
		{
			return SecretProvider.CachedStrings[1307] ?? SecretProvider.bno(1307, 17109, 8);
		}

		public static string GetString1308()
		{
			return SecretProvider.CachedStrings[1308] ?? SecretProvider.bno(1308, 17117, 17);
		}

		public static string GetString1309()
		{
			return SecretProvider.CachedStrings[1309] ?? SecretProvider.bno(1309, 17134, 8);
		}

		public static string GetString1310()
		{
			return SecretProvider.CachedStrings[1310] ?? SecretProvider.bno(1310, 17142, 12);
		}

		public static string GetString1311()
		{
			return SecretProvider.CachedStrings[1311] ?? SecretProvider.bno(1311, 17154, 9);
		}

		public static string GetString1312()
		{
			return SecretProvider.CachedStrings[1312] ?? SecretProvider.bno(1312, 17163, 15);
		}

		public static string GetString1313()
		{
			return SecretProvider.CachedStrings[1313] ?? SecretProvider.bno(1313, 17178, 12);
		}

		public static string GetString1314()
		{
			return SecretProvider.CachedStrings[1314] ?? SecretProvider.bno(1314, 17190, 9);
		}

		public static string GetString1315()
		{
			return SecretProvider.CachedStrings[1315] ?? SecretProvider.bno(1315, 17199, 15);
		}

		public static string GetString1316()
		{
			return SecretProvider.CachedStrings[1316] ?? SecretProvider.bno(1316, 17214, 12);
		}

		public static string GetString1317()
		{
			return SecretProvider.CachedStrings[1317] ?? SecretProvider.bno(1317, 17226, 17);
		}

		public static string GetString1318()
		{
			return SecretProvider.CachedStrings[1318] ?? SecretProvider.bno(1318, 17243, 14);
		}

		public static string GetString1319()
		{
			return SecretProvider.CachedStrings[1319] ?? SecretProvider.bno(1319, 17257, 15);
		}

		public static string GetString1320()
		{
			return SecretProvider.CachedStrings[1320] ?? SecretProvider.bno(1320, 17272, 13);
		}

		public static string GetString1321()
		{
			return SecretProvider.CachedStrings[1321] ?? SecretProvider.bno(1321, 17285, 12);
		}

		public static string GetString1322()
		{
			return SecretProvider.CachedStrings[1322] ?? SecretProvider.bno(1322, 17297, 12);
		}

		public static string GetString1323()
		{
			return SecretProvider.CachedStrings[1323] ?? SecretProvider.bno(1323, 17309, 11);
		}

		public static string GetString1324()
		{
			return SecretProvider.CachedStrings[1324] ?? SecretProvider.bno(1324, 17320, 6);
		}

		public static string GetString1325()
		{
			return SecretProvider.CachedStrings[1325] ?? SecretProvider.bno(1325, 17326, 10);
		}

		public static string GetString1326()
		{
			return SecretProvider.CachedStrings[1326] ?? SecretProvider.bno(1326, 17336, 6);
		}

		public static string GetString1327()
		{
			return SecretProvider.CachedStrings[1327] ?? SecretProvider.bno(1327, 17342, 11);
		}

		public static string GetString1328()
		{
			return SecretProvider.CachedStrings[1328] ?? SecretProvider.bno(1328, 17353, 13);
		}

		public static string GetString1329()
		{
			return SecretProvider.CachedStrings[1329] ?? SecretProvider.bno(1329, 17366, 15);
		}

		public static string GetString1330()
		{
			return SecretProvider.CachedStrings[1330] ?? SecretProvider.bno(1330, 17381, 9);
		}

		public static string GetString1331()
		{
			return SecretProvider.CachedStrings[1331] ?? SecretProvider.bno(1331, 17390, 7);
		}

		public static string GetString1332()
		{
			return SecretProvider.CachedStrings[1332] ?? SecretProvider.bno(1332, 17397, 5);
		}

		public static string GetString1333()
		{
			return SecretProvider.CachedStrings[1333] ?? SecretProvider.bno(1333, 17402, 7);
		}

		public static string GetString1334()
		{
			return SecretProvider.CachedStrings[1334] ?? SecretProvider.bno(1334, 17409, 7);
		}

		public static string GetString1335()
		{
			return SecretProvider.CachedStrings[1335] ?? SecretProvider.bno(1335, 17416, 6);
		}

		public static string GetString1336()
		{
			return SecretProvider.CachedStrings[1336] ?? SecretProvider.bno(1336, 17422, 6);
		}

		public static string GetString1337()
		{
			return SecretProvider.CachedStrings[1337] ?? SecretProvider.bno(1337, 17428, 12);
		}

		public static string GetString1338()
		{
			return SecretProvider.CachedStrings[1338] ?? SecretProvider.bno(1338, 17440, 12);
		}

		public static string GetString1339()
		{
			return SecretProvider.CachedStrings[1339] ?? SecretProvider.bno(1339, 17452, 9);
		}

		public static string GetString1340()
		{
			return SecretProvider.CachedStrings[1340] ?? SecretProvider.bno(1340, 17461, 11);
		}

		public static string GetString1341()
		{
			return SecretProvider.CachedStrings[1341] ?? SecretProvider.bno(1341, 17472, 7);
		}

		public static string GetString1342()
		{
			return SecretProvider.CachedStrings[1342] ?? SecretProvider.bno(1342, 17479, 6);
		}

		public static string GetString1343()
		{
			return SecretProvider.CachedStrings[1343] ?? SecretProvider.bno(1343, 17485, 12);
		}

		public static string GetString1344()
		{
			return SecretProvider.CachedStrings[1344] ?? SecretProvider.bno(1344, 17497, 11);
		}

		public static string GetString1345()
		{
			return SecretProvider.CachedStrings[1345] ?? SecretProvider.bno(1345, 17508, 7);
		}

		public static string GetString1346()
		{
			return SecretProvider.CachedStrings[1346] ?? SecretProvider.bno(1346, 17515, 10);
		}

		public static string GetString1347()
		{
			return SecretProvider.CachedStrings[1347] ?? SecretProvider.bno(1347, 17525, 8);
		}

		public static string GetString1348()
		{
			return SecretProvider.CachedStrings[1348] ?? SecretProvider.bno(1348, 17533, 6);
		}

		public static string GetString1349()
		{
			return SecretProvider.CachedStrings[1349] ?? SecretProvider.bno(1349, 17539, 12);
		}

		public static string GetString1350()
		{
			return SecretProvider.CachedStrings[1350] ?? SecretProvider.bno(1350, 17551, 14);
		}

		public static string GetString1351()
		{
			return SecretProvider.CachedStrings[1351] ?? SecretProvider.bno(1351, 17565, 17);
		}

		public static string GetString1352()
		{
			return SecretProvider.CachedStrings[1352] ?? SecretProvider.bno(1352, 17582, 10);
		}

		public static string GetString1353()
		{
			return SecretProvider.CachedStrings[1353] ?? SecretProvider.bno(1353, 17592, 10);
		}

		public static string GetString1354()
		{
			return SecretProvider.CachedStrings[1354] ?? SecretProvider.bno(1354, 17602, 11);
		}

		public static string GetString1355()
		{
			return SecretProvider.CachedStrings[1355] ?? SecretProvider.bno(1355, 17613, 16);
		}

		public static string GetString1356()
		{
			return SecretProvider.CachedStrings[1356] ?? SecretProvider.bno(1356, 17629, 11);
		}

		public static string GetString1357()
		{
			return SecretProvider.CachedStrings[1357] ?? SecretProvider.bno(1357, 17640, 14);
		}

		public static string GetString1358()
		{
			return SecretProvider.CachedStrings[1358] ?? SecretProvider.bno(1358, 17654, 14);
		}

		public static string GetString1359()
		{
			return SecretProvider.CachedStrings[1359] ?? SecretProvider.bno(1359, 17668, 18);
		}

		public static string GetString1360()
		{
			return SecretProvider.CachedStrings[1360] ?? SecretProvider.bno(1360, 17686, 21);
		}

		/// <summary>
		/// A 23-unit entry: 17707 + 23 = 17730, the start for index 1362. Index 1281 matches it:
		/// 16716 + 23 = 16739.
		/// </summary>
		public static string GetString1361()
		{
			return SecretProvider.CachedStrings[1361] ?? SecretProvider.bno(1361, 17707, 23);
		}

		public static string GetString1362()
		{
			return SecretProvider.CachedStrings[1362] ?? SecretProvider.bno(1362, 17730, 21);
		}

		public static string GetString1363()
		{
			return SecretProvider.CachedStrings[1363] ?? SecretProvider.bno(1363, 17751, 17);
		}

		public static string GetString1364()
		{
			return SecretProvider.CachedStrings[1364] ?? SecretProvider.bno(1364, 17768, 13);
		}

		public static string GetString1365()
		{
			return SecretProvider.CachedStrings[1365] ?? SecretProvider.bno(1365, 17781, 16);
		}

		public static string GetString1366()
		{
			return SecretProvider.CachedStrings[1366] ?? SecretProvider.bno(1366, 17797, 16);
		}

		public static string GetString1367()
		{
			return SecretProvider.CachedStrings[1367] ?? SecretProvider.bno(1367, 17813, 18);
		}

		public static string GetString1368()
		{
			return SecretProvider.CachedStrings[1368] ?? SecretProvider.bno(1368, 17831, 11);
		}

		public static string GetString1369()
		{
			return SecretProvider.CachedStrings[1369] ?? SecretProvider.bno(1369, 17842, 10);
		}

		public static string GetString1370()
		{
			return SecretProvider.CachedStrings[1370] ?? SecretProvider.bno(1370, 17852, 22);
		}

		public static string GetString1371()
		{
			return SecretProvider.CachedStrings[1371] ?? SecretProvider.bno(1371, 17874, 12);
		}

		public static string GetString1372()
		{
			return SecretProvider.CachedStrings[1372] ?? SecretProvider.bno(1372, 17886, 12);
		}

		public static string GetString1373()
		{
			return SecretProvider.CachedStrings[1373] ?? SecretProvider.bno(1373, 17898, 11);
		}

		public static string GetString1374()
		{
			return SecretProvider.CachedStrings[1374] ?? SecretProvider.bno(1374, 17909, 9);
		}

		public static string GetString1375()
		{
			return SecretProvider.CachedStrings[1375] ?? SecretProvider.bno(1375, 17918, 7);
		}

		public static string GetString1376()
		{
			return SecretProvider.CachedStrings[1376] ?? SecretProvider.bno(1376, 17925, 12);
		}

		public static string GetString1377()
		{
			return SecretProvider.CachedStrings[1377] ?? SecretProvider.bno(1377, 17937, 11);
		}

		public static string GetString1378()
		{
			return SecretProvider.CachedStrings[1378] ?? SecretProvider.bno(1378, 17948, 11);
		}

		public static string GetString1379()
		{
			return SecretProvider.CachedStrings[1379] ?? SecretProvider.bno(1379, 17959, 14);
		}

		public static string GetString1380()
		{
			return SecretProvider.CachedStrings[1380] ?? SecretProvider.bno(1380, 17973, 10);
		}

		public static string GetString1381()
		{
			return SecretProvider.CachedStrings[1381] ?? SecretProvider.bno(1381, 17983, 11);
		}

		public static string GetString1382()
		{
			return SecretProvider.CachedStrings[1382] ?? SecretProvider.bno(1382, 17994, 13);
		}

		public static string GetString1383()
		{
			return SecretProvider.CachedStrings[1383] ?? SecretProvider.bno(1383, 18007, 14);
		}

		public static string GetString1384()
		{
			return SecretProvider.CachedStrings[1384] ?? SecretProvider.bno(1384, 18021, 16);
		}

		public static string GetString1385()
		{
			return SecretProvider.CachedStrings[1385] ?? SecretProvider.bno(1385, 18037, 12);
		}

		public static string GetString1386()
		{
			return SecretProvider.CachedStrings[1386] ?? SecretProvider.bno(1386, 18049, 14);
		}

		public static string GetString1387()
		{
			return SecretProvider.CachedStrings[1387] ?? SecretProvider.bno(1387, 18063, 19);
		}

		public static string GetString1388()
		{
			return SecretProvider.CachedStrings[1388] ?? SecretProvider.bno(1388, 18082, 16);
		}

		public static string GetString1389()
		{
			return SecretProvider.CachedStrings[1389] ?? SecretProvider.bno(1389, 18098, 12);
		}

		public static string GetString1390()
		{
			return SecretProvider.CachedStrings[1390] ?? SecretProvider.bno(1390, 18110, 13);
		}

		public static string GetString1391()
		{
			return SecretProvider.CachedStrings[1391] ?? SecretProvider.bno(1391, 18123, 12);
		}

		public static string GetString1392()
		{
			return SecretProvider.CachedStrings[1392] ?? SecretProvider.bno(1392, 18135, 7);
		}

		public static string GetString1393()
		{
			return SecretProvider.CachedStrings[1393] ?? SecretProvider.bno(1393, 18142, 10);
		}

		public static string GetString1394()
		{
			return SecretProvider.CachedStrings[1394] ?? SecretProvider.bno(1394, 18152, 12);
		}

		public static string GetString1395()
		{
			return SecretProvider.CachedStrings[1395] ?? SecretProvider.bno(1395, 18164, 20);
		}

		public static string GetString1396()
		{
			return SecretProvider.CachedStrings[1396] ?? SecretProvider.bno(1396, 18184, 16);
		}

		public static string GetString1397()
		{
			return SecretProvider.CachedStrings[1397] ?? SecretProvider.bno(1397, 18200, 9);
		}

		public static string GetString1398()
		{
			return SecretProvider.CachedStrings[1398] ?? SecretProvider.bno(1398, 18209, 11);
		}

		public static string GetString1399()
		{
			return SecretProvider.CachedStrings[1399] ?? SecretProvider.bno(1399, 18220, 9);
		}

		/// <summary>
		/// Chain check: 18229 + 6 = 18235, the start for index 1401.
		/// </summary>
		public static string GetString1400()
		{
			return SecretProvider.CachedStrings[1400] ?? SecretProvider.bno(1400, 18229, 6);
		}

		public static string GetString1401()
		{
			return SecretProvider.CachedStrings[1401] ?? SecretProvider.bno(1401, 18235, 13);
		}

		public static string GetString1402()
		{
			return SecretProvider.CachedStrings[1402] ?? SecretProvider.bno(1402, 18248, 18);
		}

		public static string GetString1403()
		{
			return SecretProvider.CachedStrings[1403] ?? SecretProvider.bno(1403, 18266, 8);
		}

		public static string GetString1404()
		{
			return SecretProvider.CachedStrings[1404] ?? SecretProvider.bno(1404, 18274, 13);
		}

		public static string GetString1405()
		{
			return SecretProvider.CachedStrings[1405] ?? SecretProvider.bno(1405, 18287, 9);
		}

		public static string GetString1406()
		{
			return SecretProvider.CachedStrings[1406] ?? SecretProvider.bno(1406, 18296, 15);
		}

		public static string GetString1407()
		{
			return SecretProvider.CachedStrings[1407] ?? SecretProvider.bno(1407, 18311, 11);
		}

		public static string GetString1408()
		{
			return SecretProvider.CachedStrings[1408] ?? SecretProvider.bno(1408, 18322, 7);
		}

		public static string GetString1409()
		{
			return SecretProvider.CachedStrings[1409] ?? SecretProvider.bno(1409, 18329, 14);
		}

		public static string GetString1410()
		{
			return SecretProvider.CachedStrings[1410] ?? SecretProvider.bno(1410, 18343, 5);
		}

		public static string GetString1411()
		{
			return SecretProvider.CachedStrings[1411] ?? SecretProvider.bno(1411, 18348, 7);
		}

		public static string GetString1412()
		{
			return SecretProvider.CachedStrings[1412] ?? SecretProvider.bno(1412, 18355, 7);
		}

		public static string GetString1413()
		{
			return SecretProvider.CachedStrings[1413] ?? SecretProvider.bno(1413, 18362, 4);
		}

		public static string GetString1414()
		{
			return SecretProvider.CachedStrings[1414] ?? SecretProvider.bno(1414, 18366, 9);
		}

		public static string GetString1415()
		{
			return SecretProvider.CachedStrings[1415] ?? SecretProvider.bno(1415, 18375, 9);
		}

		public static string GetString1416()
		{
			return SecretProvider.CachedStrings[1416] ?? SecretProvider.bno(1416, 18384, 8);
		}

		public static string GetString1417()
		{
			return SecretProvider.CachedStrings[1417] ?? SecretProvider.bno(1417, 18392, 20);
		}

		public static string GetString1418()
		{
			return SecretProvider.CachedStrings[1418] ?? SecretProvider.bno(1418, 18412, 19);
		}

		public static string GetString1419()
		{
			return SecretProvider.CachedStrings[1419] ?? SecretProvider.bno(1419, 18431, 18);
		}

		public static string GetString1420()
		{
			return SecretProvider.CachedStrings[1420] ?? SecretProvider.bno(1420, 18449, 13);
		}

		public static string GetString1421()
		{
			return SecretProvider.CachedStrings[1421] ?? SecretProvider.bno(1421, 18462, 17);
		}

		public static string GetString1422()
		{
			return SecretProvider.CachedStrings[1422] ?? SecretProvider.bno(1422, 18479, 17);
		}

		public static string GetString1423()
		{
			return SecretProvider.CachedStrings[1423] ?? SecretProvider.bno(1423, 18496, 7);
		}

		public static string GetString1424()
		{
			return SecretProvider.CachedStrings[1424] ?? SecretProvider.bno(1424, 18503, 7);
		}

		public static string GetString1425()
		{
			return SecretProvider.CachedStrings[1425] ?? SecretProvider.bno(1425, 18510, 5);
		}

		public static string GetString1426()
		{
			return SecretProvider.CachedStrings[1426] ?? SecretProvider.bno(1426, 18515, 7);
		}

		public static string GetString1427()
		{
			return SecretProvider.CachedStrings[1427] ?? SecretProvider.bno(1427, 18522, 12);
		}

		public static string GetString1428()
		{
			return SecretProvider.CachedStrings[1428] ?? SecretProvider.bno(1428, 18534, 8);
		}

		public static string GetString1429()
		{
			return SecretProvider.CachedStrings[1429] ?? SecretProvider.bno(1429, 18542, 5);
		}

		public static string GetString1430()
		{
			return SecretProvider.CachedStrings[1430] ?? SecretProvider.bno(1430, 18547, 7);
		}

		public static string GetString1431()
		{
			return SecretProvider.CachedStrings[1431] ?? SecretProvider.bno(1431, 18554, 8);
		}

		public static string GetString1432()
		{
			return SecretProvider.CachedStrings[1432] ?? SecretProvider.bno(1432, 18562, 4);
		}

		/// <summary>
		/// The last entry in this block: 18566 + 7 = 18573, where the chain ends. From the first
		/// start to this end is 18573 − 14363 = 4210. Because there are no gaps, that equals the
		/// sum of all 345 lengths passed in this block.
		/// </summary>
		public static string GetString1433()
		{
			return SecretProvider.CachedStrings[1433] ?? SecretProvider.bno(1433, 18566, 7);
		}
	}
}
