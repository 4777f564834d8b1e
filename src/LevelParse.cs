/*
 * Turns a level's JSON text into a LevelInfo. Parse deserializes it with MiniJSON, walks the
 * board, objective, optional boss battle and optional spawner sections, and hands nested lists to
 * the private helpers. The board's height and width are kept in instance fields, so Parse must set
 * them before GetHideItems, getConveyorBelts or spawnerConfigparse run, because those use them to
 * flip rows or pass the width to GameUtil.convertIndex. Most numbers go through int.TryParse,
 * which leaves 0 on bad text, while a few use int.Parse or bool.Parse and throw instead; a missing
 * required key throws from the dictionary indexer.
 */
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

public class LevelParse {
	const string OBJECT = "object"
	;
	const string BOARD = "board"
	;
	/// <summary>
	/// Also the key for a hidden item's height in GetHideItems, just as WIDTH is the key for its
	/// width.
	/// </summary>
	const string HEIGHT = "height"
			; int height = 9;
	const string WIDTH = "width"
			; int width = 9;
	const string TILES = "tiles"
	;
	const string PORTALS = "portals"
	;
	const string TOKENDISTRIBUTION = "tokenDistribution"
	;
	const string VALUE = "value"
	;
	const string ID = "id"
	;
	const string TOKENS = "tokens"
	;

	const string IN = "in";

	const string OUT = "out";

	const string ANGLE = "angle";
	// Objective
	const string OBJECTIVE = "objective"
	;
	const string PRIMARY = "primary"
	;
	const string BOSSBATTLE = "bossBattle"
	;
	const string LOOPINGSTAGES = "loopingStages"
	;
	const string STAGES = "stages"
	;
	public const string BLOCKERLEVEL = "blockerLevel"
	;
	public const string BLOCKERTYPE = "blockerType"
	;
	public const string MOVEIDX = "moveIdx"
	;
	public const string NOTILES = "noTiles"
	;

	const string TYPE = "type";
	const string GOAL = "goal";
	const string LIMIT = "limit";
	const string MODE = "mode";
	const string STARS = "stars";
	const string RULE = "rule";
	const string SPAWNERCONFIGS = "spawnerConfigs";
	const string NAME = "name";
	const string PROBABILITY = "probability";
	const string MOVESBEFOREFORCE = "movesBeforeForce";
	const string MAXONBOARD = "maxOnBoard";
	const string MAXPERMOVE = "maxPerMove";
	const string ASSIGNEDIDS = "assignedIds";
	const string TOTALTOSPAWN = "totalToSpawn";
	const string WAITAFTERREMOVAL = "waitAfterRemoval";
	const string TOKENIDS = "tokenIds";
	const string IGNOREDROPITEMHEIGHT = "ignoreDropItemHeight";
	const string HIDDENITEMS = "hiddenItems";
	const string RANDOMHIDDENITEMS = "randomHiddenItems";
	const string X = "x";
	const string Y = "y";
	const string CONVEYORBELTS = "conveyorBelts";
	const string BELTTILES = "beltTiles";
	const string ENTERDIR = "enterDir";
	const string EXITDIR = "exitDir";

	/// <summary>
	/// Builds a fresh LevelInfo on each call; at the top level only board, bossBattle and
	/// spawnerConfigs are optional, while objective with its primary, mode and stars entries must
	/// be present.
	/// </summary>
	public LevelInfo Parse (string _stringdata)
	{
		LevelInfo data = new LevelInfo ();
		// The rest of Parse assumes a JSON object at the top; any other value leaves dict null and
		// the next line throws.
		Dictionary<string, object> dict = Json.Deserialize (_stringdata) as Dictionary<string, object>;

		if (dict.ContainsKey (BOARD)) {
			Dictionary<string, object> board = dict [BOARD] as Dictionary<string, object>;
			// Stored into the fields first, because the hidden items, conveyor belts and spawner
			// positions parsed afterwards depend on them.
			int.TryParse (board [HEIGHT].ToString (), out height);
			int.TryParse (board [WIDTH].ToString (), out width);
			data.board.height = height;
			data.board.width = width;

			IList tiles = (IList)board [TILES];
			for (int i = 0; i < tiles.Count; ++i) {
				data.board.tiles.Add (tiles [i].ToString ());
			}

			// Each entry pairs a color id with a value; either one becomes 0 when its text is not
			// an integer.
			IList dists = (IList)board [TOKENDISTRIBUTION];
			foreach (Dictionary<string,object> item in dists) {
				TokenDistribution td = new TokenDistribution ();
				int.TryParse (item [ID].ToString (), out td.colorid);
				int.TryParse (item [VALUE].ToString (), out td.value);
				data.board.tokenDistribution.Add (td);
			} 

			IList tokens = (IList)board [TOKENS];
			for (int i = 0; i < tokens.Count; i++) {
				// int.Parse throws on a non-integer entry here, unlike the TryParse calls around
				// it.
				data.board.tokens.Add (int.Parse (tokens [i].ToString ()));
			}
			// Portals and the three sections after them are optional, and each is filled only when
			// its key exists.
			if (board.ContainsKey (PORTALS)) {
				IList portals = (IList)board [PORTALS];
				foreach (Dictionary<string,object> portal in portals) {
					Portal p = new Portal ();
					int.TryParse (portal [ID].ToString (), out p.id);
					int.TryParse (portal [ANGLE].ToString (), out p.angle);
					int.TryParse (portal [IN].ToString (), out p._in);
					int.TryParse (portal [OUT].ToString (), out p._out);
					data.board.portals.Add (p);
				}
			}
			if (board.ContainsKey (HIDDENITEMS)) {
				data.board.hiddenItems = GetHideItems ((IList)board [HIDDENITEMS]);
			}
			if (board.ContainsKey (RANDOMHIDDENITEMS)) {
				data.board.randomHiddenItems = GetHideItems ((IList)board [RANDOMHIDDENITEMS]);
			}
			if (board.ContainsKey (CONVEYORBELTS)) {
				data.board.conveyorBelts = getConveyorBelts ((IList)board [CONVEYORBELTS]);
			}
		}

		Dictionary<string, object> objective = dict [OBJECTIVE] as Dictionary<string, object>;

		IList primarys = (IList)objective [PRIMARY];
		foreach (Dictionary<string,object> item in primarys) {
			Goal primary = new Goal ();
			int type = 0;
			// The type is used only to pick the color, while id both selects the color table and
			// is stored on the goal.
			int.TryParse (item [TYPE].ToString (), out type); 
			int.TryParse (item [GOAL].ToString (), out primary.value);
			int.TryParse (item [ID].ToString (), out primary.id);
			primary.color = GetColorById (primary.id, type);
			primary.rule = item [RULE].ToString ();
			// Matched by exact text, so any rule other than Sugar_Coated yields NONE.
			primary.effect = getEffectByString (primary.rule);
			data.objective.primary.Add (primary);
		} 

		Dictionary<string, object> mode = objective [MODE] as Dictionary<string, object>;
		int.TryParse (mode [ID].ToString (), out data.objective.id);
		int.TryParse (mode [LIMIT].ToString (), out data.objective.limit);

		IList levelstars = objective [STARS] as IList;
		// Written by index, so the objective's stars collection must already have at least as many
		// slots as the JSON list.
		for (int i = 0; i < levelstars.Count; ++i) {
			data.objective.stars [i] = int.Parse (levelstars [i].ToString ());
		}

		if (dict.ContainsKey (BOSSBATTLE)) {
			Dictionary<string, object> battle = dict [BOSSBATTLE] as Dictionary<string, object>;

			// Once bossBattle exists, loopingStages and stages are both required; each entry goes
			// through getStage and keeps its JSON order.
			IList loopingStages = (IList)battle [LOOPINGSTAGES]; 
			foreach (Dictionary<string,object> stageItem in loopingStages) {
				data.bossbattle.loopingStages.Add (getStage (stageItem));
			}

			IList stageList = (IList)battle [STAGES];
			foreach (Dictionary<string,object> stageItem in stageList) {
				data.bossbattle.stages.Add (getStage (stageItem));
			}
		}

		if (dict.ContainsKey (SPAWNERCONFIGS)) {
			IList configs = dict [SPAWNERCONFIGS] as IList;
			data.spawnerConfigs = getSpawnerConfigs (configs);
		}

		return data;
	}

	/// <summary>
	/// A belt lists tile indices in beltTiles, with enterDir and exitDir read at the same
	/// positions, so each direction list needs at least as many entries as beltTiles. Tile indices
	/// go to GameUtil.convertIndex with the board width, while directions stay as strings.
	/// </summary>
	List<ConveyorBelts>  getConveyorBelts (IList list)
	{
		List<ConveyorBelts> conveyorBelts = new List<ConveyorBelts> ();
		int idx;
		foreach (Dictionary<string,object> item in list) {
			ConveyorBelts conveyorBelt = new ConveyorBelts ();

			IList beltTiles = item [BELTTILES] as IList;
			IList enterDir = item [ENTERDIR] as IList;
			IList exitDir = item [EXITDIR] as IList;

			for (int i = 0; i < beltTiles.Count; ++i) { 
				int.TryParse (beltTiles [i].ToString (), out idx);
				conveyorBelt.AddBeltTiles (GameUtil.convertIndex (idx, width));
				conveyorBelt.AddEnterDir (enterDir [i].ToString ());
				conveyorBelt.AddExitDir (exitDir [i].ToString ());
			}
			conveyorBelts.Add (conveyorBelt);
		}
		return conveyorBelts;
	}

	List<spawnerConfig> getSpawnerConfigs (IList spawnerConfigs)
	{
		List<spawnerConfig> configs = new List<spawnerConfig> ();
		foreach (Dictionary<string,object> item in spawnerConfigs) {
			configs.Add (spawnerConfigparse (item));
		}
		return configs;
	}

	spawnerConfig spawnerConfigparse (Dictionary<string,object> item)
	{
		spawnerConfig spwcfg = new spawnerConfig ();
		spwcfg.name = item [NAME].ToString ();

		int.TryParse (item [PROBABILITY].ToString (), out spwcfg.probability);
		int.TryParse (item [MOVESBEFOREFORCE].ToString (), out spwcfg.movesBeforeForce);  
		int.TryParse (item [MAXONBOARD].ToString (), out spwcfg.maxOnBoard);
		int maxPerMove;
		int.TryParse (item [MAXPERMOVE].ToString (), out maxPerMove);
		spwcfg.maxPerMove = maxPerMove;
		// assignedIds
		IList assignedIds = item [ASSIGNEDIDS] as IList;
		// Each assigned id is a two-element list; only the first element goes through
		// GameUtil.convertIndex with the board width, the second is stored unchanged, and the pair
		// becomes a Vector2 in posList.
		foreach (object obj in assignedIds) {
			int row = 0;
			int colum = 0;
			int.TryParse (((IList)obj) [0].ToString (), out row);
			int.TryParse (((IList)obj) [1].ToString (), out colum);
			Vector2 pos = new Vector2 (GameUtil.convertIndex (row, width), colum);
			spwcfg.posList.Add (pos);
		}

		int.TryParse (item [TOTALTOSPAWN].ToString (), out spwcfg.totalToSpawn);
		// bool.Parse accepts true or false in any letter case and throws on anything else,
		// including 0 and 1.
		spwcfg.waitAfterRemoval = bool.Parse (item [WAITAFTERREMOVAL].ToString ());

		IList tokenIds = item [TOKENIDS] as IList;
		for (int i = 0; i < tokenIds.Count; ++i) {
			spwcfg.tokenIds.Add (int.Parse (tokenIds [i].ToString ()));
			// One zero counter is added per token id, so CurrentOnBoard stays parallel to
			// tokenIds.
			spwcfg.CurrentOnBoard.Add (0);
		}
		spwcfg.ignoreDropItemHeight = bool.Parse (item [IGNOREDROPITEMHEIGHT].ToString ());
		return spwcfg;
	}

	/// <summary>
	/// Copies five integer fields of a boss-battle stage; a bad value becomes 0 and a missing key
	/// throws.
	/// </summary>
	private stage getStage (Dictionary<string,object> item)
	{
		stage _stage = new stage ();
		int.TryParse (item [BLOCKERLEVEL].ToString (), out _stage.blockerLevel);
		int.TryParse (item [BLOCKERTYPE].ToString (), out _stage.blockerType);
		int.TryParse (item [MODE].ToString (), out _stage.mode);
		int.TryParse (item [MOVEIDX].ToString (), out _stage.moveIdx);
		int.TryParse (item [NOTILES].ToString (), out _stage.noTiles);
		return _stage;
	}

	/// <summary>
	/// Shared by hiddenItems and randomHiddenItems; each entry becomes a Rect from integer x, y,
	/// width and height keys, with only y changed.
	/// </summary>
	List<Rect> GetHideItems (IList list)
	{
		int x, y, w, h;
		List<Rect> items = new List<Rect> ();
		foreach (Dictionary<string,object> item in list) {
			int.TryParse (item [X].ToString (), out x);
			int.TryParse (item [Y].ToString (), out y);
			int.TryParse (item [WIDTH].ToString (), out w);
			int.TryParse (item [HEIGHT].ToString (), out h);
			// Flips the row using the board height: on a 9-row board, y = 0 becomes 8 and y = 8
			// becomes 0.
			y = height - y - 1;
			items.Add (new Rect (x, y, w, h));
		}
		return items;
	}

	PrimaryPropertyEffect getEffectByString (string s)
	{
		switch (s) {
		case "Sugar_Coated":
			return PrimaryPropertyEffect.SUGAR;
		default:
			return PrimaryPropertyEffect.NONE;
		}
	}

	/// <summary>
	/// id chooses a lookup and type picks the entry within it: id 1 defers to
	/// GameUtil.GetColorbyId, ids 3, 4, 5, 7 and 8 use the tables below, and any other id gives
	/// ANY. For example, id 4 with type 45 gives OBJECT45, while id 4 with type 2 falls through to
	/// ANY.
	/// </summary>
	PropertyColor GetColorById (int id, int type)
	{
		switch (id) {
		case 1:
			return GameUtil.GetColorbyId (type);
		case 3:
			return GetColorById3 (type);
		case 4:
			return GetColorById4 (type);
		case 5:
			return GetColorById5 (type);
		case 7:
			return GetColorById7 (type);
		case 8:
			return GetColorById8 (type);
		default:
			return PropertyColor.ANY;
		}
	}

	PropertyColor GetColorById3 (int type)
	{
		switch (type) {
		case 1:
			return PropertyColor.OBJ2NDCQ_1;
		}
		return PropertyColor.ANY;
	}

	PropertyColor GetColorById4 (int type)
	{
		switch (type) {
		case 17:
			return PropertyColor.OBJECT17;
		case 45:
			return PropertyColor.OBJECT45;
		case 46:
			return PropertyColor.OBJECT46;
		}
		return PropertyColor.ANY;
	}

	PropertyColor GetColorById5 (int type)
	{
		switch (type) {
		case 12:
			return PropertyColor.OBJECT12_1;
		}
		return PropertyColor.ANY;
	}

	PropertyColor GetColorById7 (int type)
	{
		switch (type) {
		case 1:
			return PropertyColor.OBJECTID7TYPE1;
		}
		return PropertyColor.ANY;
	}

	PropertyColor GetColorById8 (int type)
	{
		switch (type) {
		case 1:
			return PropertyColor.HONEY;
		case 2:
			return PropertyColor.HONEY;
		case 12:
			return PropertyColor.HONEY;
		}
		return PropertyColor.ANY;
	}

}
