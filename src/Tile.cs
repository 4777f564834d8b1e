/*
 * Models one board cell of a match puzzle. It turns a layout string of two-character codes into
 * spawn flags and stacked second properties, links itself to its grid neighbours, and walks those
 * links to find same-colour runs and classify the match shape. setTileActive must run before
 * SetTileInfo, because it clears the spawn state that SetTileInfo sets. GetNextDoorTiles needs
 * every tile placed, since it finds neighbours through TileController. Swaps are checked by
 * MatchCheck(Tile) and cascades by MatchCheck(bool); both fill correctlist, which ProcessList
 * passes tile by tile to GameplayController.ExecuteTile.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Tile : MonoBehaviour {

	/// <summary>
	/// Signature shared by the shape checkers; GetMatchResult picks one by total run length and
	/// calls it through the checker field.
	/// </summary>
	delegate MatchResult MatchTypeCheck(List<Tile> listx, List<Tile> listy,ref List<Tile> correct);

	const string zeroString = "0";

	const string AW = "Aw";
	const string AA = "AA";

	public GameObject Mark;

	public GameObject Render;

	public GameObject background;

	/// <summary>
	/// Used as a stack: the last entry is the top layer, and only it is looked at by
	/// ExecuteProperty and Exe2ndProperty.
	/// </summary>
	[SerializeField]
	List<ISecondProperty> secondpropertys = new List<ISecondProperty>();

	/// <summary>
	/// Tiles selected by the latest match check; checkers append to it, so it is emptied before
	/// each check.
	/// </summary>
	[SerializeField]
	List<Tile> correctlist = new List<Tile>();
	/// <summary>
	/// Same-colour runs through this tile along X and Y; each list starts with the origin tile, so
	/// the origin is counted in both.
	/// </summary>
	[SerializeField]
	List<Tile> listX = new List<Tile>();
	[SerializeField]
	List<Tile> listY = new List<Tile>();

	/// <summary>
	/// Runs of whichever tile in the combined run gave the largest total, picked in
	/// MatchCheck(bool).
	/// </summary>
	[SerializeField]
	List<Tile> listMaxX = new List<Tile>();
	[SerializeField]
	List<Tile> listMaxY = new List<Tile>();

	[SerializeField]
	IPrimaryProperty _primaryproperty;

	public IPrimaryProperty primaryproperty {
		get{ return _primaryproperty;}
		// The setter also points the property back at this tile; assigning null leaves the old
		// property's TileParent as it was.
		set{ _primaryproperty = value;
			if(_primaryproperty != null)
				_primaryproperty.TileParent = this;
		}
	}

	public int x;
	public int y;
	/// <summary>
	/// Set when the layout string is shorter than two characters; an invisible tile neither drops
	/// nor spawns.
	/// </summary>
	public bool isInvisible;
	public bool isProcessing;
	public bool isSpawnTile;

	public bool ExecNextDoor;

	/// <summary>
	/// When non-empty, SpawnCheck spawns from the editor spawner config at these indexes instead of
	/// a normal random piece.
	/// </summary>
	public List<int> SpawnEditorIndex;

	/// <summary>
	/// Neighbour links in both directions, because GetNextDoorTiles writes each link into both
	/// tiles.
	/// </summary>
	public List<Tile> NextDoorTileX = new List<Tile>();
	public List<Tile> NextDoorTileY = new List<Tile>();

	public Tile PortalIn = null;
	public Tile PortalOut = null;

	MatchTypeCheck checker;

	/// <summary>
	/// Visited flags for the recursive run search. A flag is set while that tile's walk is running,
	/// so a neighbour cannot walk back into it.
	/// </summary>
	bool isCheckx = false;
	bool isCheck = false;

	/// <summary>
	/// One-shot callback: ExecuteProperty invokes it at the end and then clears it.
	/// </summary>
	public Action AfferExecuteProperty = null;

	public bool waitproperty = false;

	/// <summary>
	/// Clears spawn, editor-index and portal state. A string of fewer than two characters hides the
	/// tile, showing Mark and hiding the background.
	/// </summary>
	public void setTileActive(string scp){

		isSpawnTile=false;
		SpawnEditorIndex = new List<int>();
		PortalIn = null;
		PortalOut = null;

		if(scp.Length < 2){

			SetMark(true);
			isInvisible = true;

		}else{

			isInvisible = false;
			SetMark(false);
		}

	}

	//id에 따라 타일에 속성을 부여
	public void SetTileInfo(string scp){

		bool _hasStone = false;

		// Number of two-character codes; only the "EA" case reads it.
		int blockcount = scp.Length / 2;

		if(scp.Length < 2){
			return;
		}

		// Codes are read in pairs from the right end. For "AQAw" the loop reads "Aw" at index 2
		// first and then "AQ" at index 0, and the hasStone flag carries over between pairs.
		for (int i = scp.Length-1; i>=0; i-=2) {


			SetTIleInfo(scp.Substring(i-1,2),ref _hasStone,blockcount);
				
		}

	}

	/// <summary>
	/// Applies one code. Codes not listed in the switch are ignored.
	/// </summary>
	void SetTIleInfo(string scp,ref bool hasStone,int blockcount){

		switch(scp){
		// Aw 스포너
		case AW :
			
			isSpawnTile = true;
			
			// A spawner adds the tile to the turn-stone list only if a stone code further right
			// was already read.
			if(hasStone)
				GameplayController.AddTurnToStoneList(this);
			
			break;
		// AA 선
		case AA:
			
			break;
		// AQ 돌
		case "AQ":
			
			// The first stone code only raises the flag; a second stone code in the same string
			// adds the tile to the turn-stone list.
			if(!hasStone){
				
				hasStone = true;
			}else{
				
				if(hasStone)
					GameplayController.AddTurnToStoneList(this);
				
				break;
			}
			
			break;
		// Ag 허니팬
		case "Ag":
			
			GameplayController.getTileController.CreateHoneyPanel(this,true);
			
			break;
		// BQ (블록)
		case "BQ":
			
			GameplayController.getTileController.CreateBQ2ndProperty(this);
			
			break;
		case "AE" :
			
			isSpawnTile = true;
			
			SpawnEditorIndex = GameplayController.FindspawnerConfigZoneIndex(this);
			
			break;
		// BA 오브젝트
		case "BA":
			
			GameplayController.getTileController.CreateObject2ndBA(this,1);
			break;
		
		case "CA":
			//히든 블럭이 있을 경우만 2- 효과귀속
			if(GameplayController.Instance.levelinfo.board.hiddenItems.Count > 0){
				GameplayController.getTileController.CreateObject2ndBA(this,2);
			} else {
				GameplayController.getTileController.CreateObject2ndCAB3(this,1);
			}
			
			break;
		case "DA":
			
			GameplayController.getTileController.CreateObject2ndBA(this,3);
			
			break;
			
		// Gwe
		case "gw":
			
			// Same second property as "gQ" variant 1, but the tile also spawns.
			GameplayController.getTileController.CreateGQ2ndProperty(this,1);
			isSpawnTile = true;
			
			break;
		// GQ
		case "gQ":
			
			GameplayController.getTileController.CreateGQ2ndProperty(this,1);
		
			break;
		// EE (벽돌)
		case "EE":
			
			GameplayController.getTileController.CreateGQ2ndProperty(this,2);
			
			break;
		// Stacks the BQ property and then GQ variant 1, so GQ ends up on top.
		case "hQ":
			
			GameplayController.getTileController.CreateBQ2ndProperty(this);
			GameplayController.getTileController.CreateGQ2ndProperty(this,1);
			
			break;
			
		// The "…w" codes below are spawner versions of the matching "…Q" codes, using the same CQ
		// variant numbers 1 to 4.
		case "Cw":
			
			isSpawnTile = true;
			GameplayController.getTileController.CreateObject2ndCQ(this,1);
			
			break;
		case "Qw":
			
			isSpawnTile = true;
			GameplayController.getTileController.CreateObject2ndCQ(this,2);
			
			break;
		case "CQ":
			
			GameplayController.getTileController.CreateObject2ndCQ(this,1);
			break;
		case "QQ":
			
			GameplayController.getTileController.CreateObject2ndCQ(this,2);
			break;
			
		case "Ew":
			
			isSpawnTile = true;
			GameplayController.getTileController.CreateObject2ndCQ(this,3);
			
			break;
		case "EQ":
			
			GameplayController.getTileController.CreateObject2ndCQ(this,3);
			break;
			
		case "Iw":
			
			isSpawnTile = true;
			GameplayController.getTileController.CreateObject2ndCQ(this,4);
			
			break;
		case "IQ":
			
			GameplayController.getTileController.CreateObject2ndCQ(this,4);
			break;
		case "EA":
			// The CAB3 variant 2 is created only when the string holds exactly three codes.
			if(blockcount == 3)
			GameplayController.getTileController.CreateObject2ndCAB3(this,2);
			break;
		}


	}

	/// <summary>
	/// Mark and background are always shown one at a time.
	/// </summary>
	public void SetMark(bool b){

		Mark.SetActive(b);
		background.SetActive(!b);

	}
	// int 좌표 설정
	public void SetPosition(int _x,int _y){

		x = _x;
		y = _y;
		
	}

	/// <summary>
	/// True unless the tiles are orthogonally adjacent (Manhattan distance 1). For example, (2,3)
	/// and (3,3) give false, (2,3) and (3,4) give true, and a tile with itself gives true.
	/// </summary>
	public static bool isOutRank(Tile _tile1, Tile _tile2){

		
		if(Mathf.Abs(_tile1.x - _tile2.x) + Mathf.Abs(_tile1.y - _tile2.y) == 1){
			return false;
		}
		
		return true;
	}

	//매치 체크 (교체하는 타일(호출자), 교체되는 타일 두개를 인자로 받음)
	public MatchResult MatchCheck(Tile _tile, bool notexe = false){

		correctlist.Clear();

		if(!primaryproperty.isRule)
			return MatchResult.FALSE;	

		// An active property, such as a special piece reacting to the swap, counts as a match
		// without a run search.
		if(primaryproperty.ActiveExecute(this,_tile))
			return MatchResult.TRUE;	


			// Swapping two pieces of the same colour never makes a match.
			if(_tile.GetPrimaryColor() == primaryproperty.color)
				return MatchResult.FALSE;


			// The isCheckx and isCheck flags are raised on this tile while the walk starts from
			// _tile. If this tile neighbours _tile it is skipped, because it is leaving that cell.
			listX = getcorrectListX(GetPrimaryColor(),_tile);
			listY = getcorrectListY(GetPrimaryColor(),_tile);

			MatchResult _result = MatchResult.FALSE;
			
			_result = GetMatchResult(listX, listY, ref correctlist);
			
			if(!notexe && _result > MatchResult.FALSE){

			isProcessing = true;
	
				// A special result is kept only when the last tile in the list holds a power
				// property; otherwise the match counts as a plain TRUE.
				if(!correctlist[correctlist.Count-1].primaryproperty.isPower)
					_result = MatchResult.TRUE;


				// Clearing is delayed by 0.2 s. isProcessing stays true until the delayed
				// ProcessList has run.
				LeanTween.delayedCall(0.2f,()=>{
					ProcessList();
					isProcessing = false;
				});

			} 

			return _result;

	}

	/// <summary>
	/// Cascade check for a tile where it stands. With notexe true it only reports the result. It
	/// also clears the property's isDrop flag.
	/// </summary>
	public MatchResult MatchCheck(bool notexe){

		if(primaryproperty != null){
			
			primaryproperty.isDrop = false;

			if(!primaryproperty.isRule)
				return MatchResult.FALSE;
			
		}
		else {

			return MatchResult.FALSE;
		}
		
		listMaxX.Clear();
		listMaxY.Clear();

		int maxcount = getListXY();
		
		// Starts with this tile's own runs, then replaces them with any tile in the combined run
		// whose own total is larger.
		listMaxX = listX;
		listMaxY = listY;

		correctlist = GameUtil.Plus2TileList(listX,listY);
		// Starts at index 1, past the first entry of the combined list. Each getListXY call
		// rebuilds that tile's own listX and listY.
		for(int i = 1; i < correctlist.Count; i++){

			if(correctlist[i].getListXY() > maxcount)
			{
				listMaxX = correctlist[i].listX;
				listMaxY = correctlist[i].listY;
				maxcount = listMaxX.Count + listMaxY.Count;
			}
		}

		MatchResult _result = MatchResult.FALSE;

		correctlist.Clear();

		_result = GetMatchResult(listMaxX, listMaxY, ref correctlist);
		
		if(_result != MatchResult.FALSE && !notexe)
		{
			
			if(!correctlist[correctlist.Count-1].primaryproperty.isPower)
				_result = MatchResult.TRUE;

			// A special result spawns the special piece at the first selected tile in its colour
			// and adds the power score. Clearing then happens at once, with no delay.
			if(_result != MatchResult.TRUE){
			
				GameplayController.SpawnSpecialPrimary(_result,correctlist[0],correctlist[0].GetPrimaryColor(),0f);

				GameplayController.AddScore(GameConfig.SCORE_PER_POWER);
			}

			ProcessList();
			isProcessing = false;
			
		} 
		
		return _result;
	}

	/// <summary>
	/// The origin sits in both lists, so the total is one more than the number of distinct tiles. A
	/// total of 4 (3 along X plus the origin alone along Y) is three in a row. Totals below 4 give
	/// FALSE.
	/// </summary>
	MatchResult GetMatchResult(List<Tile> listx, List<Tile> listy,ref List<Tile> correct){

			if(listx.Count + listy.Count >= 4){

				switch(listx.Count + listy.Count){

					case 4 :

					checker = Match3Check;
					break;

					case 5 :

					checker = Match4Check;
					
					break;

					case 6 :

					checker = Match5Check;
					
					break;

					default :

					checker = MatchMoreCheck;
					
					break;

				}

				return checker(listx,listy,ref correct);

			}

		return MatchResult.FALSE;

	}

	/// <summary>
	/// Rebuilds both runs starting from this tile and returns their summed length, with the origin
	/// counted twice.
	/// </summary>
	public int getListXY(){

		listX.Clear();
		listY.Clear();

		listX.AddRange(getcorrectListX(GetPrimaryColor(),this));
		listY.AddRange(getcorrectListY(GetPrimaryColor(),this));

		return listX.Count + listY.Count;
	}


	/// <summary>
	/// X is tested first, so a diagonal tile counts as LEFT or RIGHT, and the same cell gives DOWN.
	/// </summary>
	Direction getDirection(Tile _tile){
		
		if(_tile.x - x > 0){
			return Direction.RIGHT;
		}else if(_tile.x - x < 0){
			return Direction.LEFT;
		}else if(_tile.y - y > 0){
			return Direction.UP;
		}else{
			return Direction.DOWN;
		}

	}

	public bool isNullPrimaryProperty(){
		if(primaryproperty == null)
			return true;
		else
			return false;
	}

	public void Unswap(Tile _tile){

		primaryproperty.Unswap(getDirection(_tile));
	
	}


	//이웃한 타일 연결
	public void GetNextDoorTiles(){



		NextDoorTileX.Clear();
		NextDoorTileY.Clear();

		Tile _tile;

		_tile = TileController.GetTileAt(x-1,y);
		if(_tile != null){


			AddNextDoorTileX(_tile);
			_tile.AddNextDoorTileX(this);
		}

		_tile = TileController.GetTileAt(x,y+1);
		if(_tile != null){
	
			AddNextDoorTileY(_tile);
			_tile.AddNextDoorTileY(this);
		}

	}

	public void AddNextDoorTileX(Tile _tile ){

		NextDoorTileX.Add(_tile);
	}

	public void AddNextDoorTileY(Tile _tile ){

		NextDoorTileY.Add(_tile);
	}

	//리스트 항목
	public List<Tile> getcorrectListX(PropertyColor _color ,Tile _tile){

		List<Tile> _list = new List<Tile>();

		if(!isCheckx){
			
			isCheckx = true;
			
			_list.Add(_tile);
			
			// ANY, the colour of an empty tile, stops the walk at the start tile.
			if(_color == PropertyColor.ANY)
				return _list;
			
			
			
			for(int i = 0; i < _tile.NextDoorTileX.Count; i++){


				if(_tile.NextDoorTileX[i].isCheckx == false && !_tile.NextDoorTileX[i].isNullPrimaryProperty() && _tile.NextDoorTileX[i].GetPrimaryColor() == _color && _tile.NextDoorTileX[i].primaryproperty.isRule){

					_list.AddRange(_tile.NextDoorTileX[i].getcorrectListX(_color,_tile.NextDoorTileX[i]));

				}
				
			}
			
		}
		
		isCheckx = false;
		return _list;
	}
	
	/// <summary>
	/// Same walk as getcorrectListX, along the Y links and with the isCheck flag.
	/// </summary>
	public List<Tile> getcorrectListY(PropertyColor _color ,Tile _tile){
		
		List<Tile> _list = new List<Tile>();

		if(!isCheck){

			isCheck = true;
			
			_list.Add(_tile);
			
			if(_color == PropertyColor.ANY)
				return _list;
			


			for(int i = 0; i < _tile.NextDoorTileY.Count; i++){

				if(_tile.NextDoorTileY[i].isCheck == false && !_tile.NextDoorTileY[i].isNullPrimaryProperty() && _tile.NextDoorTileY[i].GetPrimaryColor() == _color && _tile.NextDoorTileY[i].primaryproperty.isRule){

					_list.AddRange(_tile.NextDoorTileY[i].getcorrectListY(_color,_tile.NextDoorTileY[i]));
					
				}
				
			}
			
		}

		isCheck = false;

		return _list;
	}

	/// <summary>
	/// An empty tile reports ANY, which matches no neighbour in the run search.
	/// </summary>
	public PropertyColor GetPrimaryColor(){

		if(primaryproperty != null)
			return primaryproperty.color;

		return	PropertyColor.ANY;
	}

	public void ExecuteProperty(bool nondirect ,bool isDropCall = true){
		
		ExecuteProperty(nondirect,false,isDropCall);
	}

	/// <summary>
	/// If the top second property is flagged OnTop, only that layer executes and the primary
	/// property is left alone.
	/// </summary>
	public void ExecuteProperty(bool nondirect,bool isthrow,bool isDropCall){

		IPrimaryProperty _tmpprop = primaryproperty;
		
		if(secondpropertys.Count > 0 && secondpropertys[secondpropertys.Count - 1].OnTop){

			Exe2ndProperty();
		}else if(_tmpprop != null){
			
			if(secondpropertys.Count == 0 || !secondpropertys[secondpropertys.Count - 1].OnTop){

				// Read before OnExecute, so the layer below runs if the property followed the rule
				// before it executed, even when OnExecute returns false.
				bool TRule = _tmpprop.isRule;

			// The tile reads as empty while OnExecute runs. If OnExecute returns false, the
			// property is put back.
			primaryproperty = null;

			// isthrow skips OnExecute, and the property is treated as consumed.
			if(!isthrow && !_tmpprop.OnExecute(this)){
				
				primaryproperty = _tmpprop;

			} else {
				
				GameplayController.AddScore(GameConfig.SCORE_PER_TILE);
				if(isDropCall && GameplayController.AllowCallDrop){

					GameplayController.StartDrop = true;
				}

				// Only a direct execution of a rule piece triggers ExeNoRuleNextDoor on its
				// neighbours.
				if(_tmpprop.isRule && !nondirect){
					GameplayController.ExeNoRuleNextDoor(this);
				}
			}


			if(TRule){

				Exe2ndProperty();
			}

			}
		}
	
		if(AfferExecuteProperty != null){
			AfferExecuteProperty();
			AfferExecuteProperty = null;
		}
	}

	/// <summary>
	/// The top layer is popped only when its OnExecute returns true, so a layer that needs several
	/// hits stays in place.
	/// </summary>
	void Exe2ndProperty(){

		if(secondpropertys.Count > 0 && secondpropertys[secondpropertys.Count - 1].OnExecute(this)){
			
			secondpropertys.RemoveAt(secondpropertys.Count - 1);
		}

	}

	/// <summary>
	/// Total 4. A run of 3 with the origin alone is a straight match. A 2 plus 2 corner becomes a
	/// 2×2 square if the diagonal cell matches.
	/// </summary>
	MatchResult Match3Check(List<Tile> listx, List<Tile> listy, ref List<Tile> correct){

		if(listx.Count == 3 || listy.Count == 3)
		{

			correct = GameUtil.Plus2TileList(listx,listy);

			return MatchResult.TRUE;

		} else if(listx.Count == 2 || listy.Count == 2){

			Tile cube = GetCube(listx,listy);

			if(cube != null){
				
				correct = GameUtil.Plus2TileList(listx,listy);
				correct.Add(cube);
				
				return MatchResult.MATCH4CUBE;
			}
		}

		return MatchResult.FALSE;
	}

	
	
	/// <summary>
	/// Total 5. A run of 4 along X returns MATCH4COLLUM and along Y returns MATCH4ROW. The 3 plus 2
	/// case is handled below.
	/// </summary>
	MatchResult Match4Check(List<Tile> listx, List<Tile> listy, ref List<Tile> correct){

		if(listx.Count == 4){
			
			correct = GameUtil.Plus2TileList(listx,listy);
			
			return MatchResult.MATCH4COLLUM;
		} else if(listy.Count == 4){
			
			correct = GameUtil.Plus2TileList(listx,listy);
			
			return MatchResult.MATCH4ROW;
		}
		
		if(listx.Count == 3 || listy.Count == 3)
		{	
			// reverse check
			bool reverse = false;
			
			// Swaps only the local references so listx is the run of 3. reverse keeps GetCube's
			// arguments in X-then-Y order.
			if(listx.Count < listy.Count)
			{	List<Tile> _tmp = listx;
				listx = listy;
				listy = _tmp;
				reverse = true;
			}
			
			correct.AddRange(listx);
			
			//add list indector for reverse check
			correct.AddRange(GetListCube(listx,listy[1],reverse));
			
			// Squares were found, so the second tile of the short run is added too. Otherwise only
			// the run of 3 is cleared, as a plain TRUE.
			if(correct.Count > listx.Count) {
				correct.Add(listy[1]);
				
				return MatchResult.MATCH4CUBE;
			}
			
			return MatchResult.TRUE;
		}
		
		return MatchResult.FALSE;
	}

	
	/// <summary>
	/// Total 6. If one list holds every tile but the origin (for example 5 along X and 1 along Y,
	/// where 5 == 6 - 1), it is a straight five.
	/// </summary>
	MatchResult Match5Check(List<Tile> listx, List<Tile> listy, ref List<Tile> correct){

		if(listx.Count == listx.Count + listy.Count - 1 || listy.Count == listx.Count + listy.Count - 1){

			correct = GameUtil.Plus2TileList(listx,listy);

			return MatchResult.MATCH5SAME;

		} else if(listx.Count == 2 || listy.Count == 2){

			if(listy.Count == 2){

				correct.AddRange(listx);

				correct.AddRange(GetListCube(listx,listy[1]));

				if(correct.Count > listx.Count) {
					
					correct.Add(listy[1]);
					
					return MatchResult.MATCH5OTHER;

				} else {

					// RemoveAt changes the list passed in, which is a tile's own listX/listY or
					// listMaxX/listMaxY. It then retries as total 5, so the run of 4 gives a row
					// or column match.
					listy.RemoveAt(1);
					return Match4Check(listx,listy,ref correct);
				}

			} else {

				correct.AddRange(listy);

				correct.AddRange(GetListCube(listy,listx[1],true));

				if(correct.Count > listy.Count)
				{
	
					correct.Add(listx[1]);
					
					return MatchResult.MATCH5OTHER;
					
				} else {

					listx.RemoveAt(1);
					return Match4Check(listx,listy,ref correct);
				}
			}
		}


		// Only 3 plus 3 is left: an L or T of five, cleared together with any squares along either
		// arm.
		List<Tile> listxcube = GetListCube(listx,listy[1]);
		List<Tile> listycube = GetListCube(listy,listx[1],true);

		correct.AddRange(GameUtil.Plus2TileList(listx,listy));

		correct.AddRange(listxcube);
		correct.AddRange(listycube);

		return MatchResult.MATCH5OTHER;
	}

	/// <summary>
	/// Totals of 7 or more. A lone origin on one axis passes to Match5Check, whose first test finds
	/// a straight run; for example 6 plus 1 gives 6 == 7 - 1.
	/// </summary>
	MatchResult MatchMoreCheck(List<Tile> listx, List<Tile> listy, ref List<Tile> correct){

		if(listx.Count == 1 || listy.Count == 1)
			return Match5Check(listx,listy,ref correct);

		if(listx.Count == 2 || listy.Count == 2){

			if(listy.Count == 2){
				
				correct.AddRange(listx);
				
				correct.AddRange(GetListCube(listx,listy[1]));
				
				if(correct.Count > listx.Count) {
					
					correct.Add(listy[1]);
					
					return MatchResult.MATCHMORE;
					
				} else {
					
					listy.RemoveAt(1);
					return Match5Check(listx,listy,ref correct);
				}
				
			} else {
				
				correct.AddRange(listy);
				
				correct.AddRange(GetListCube(listy,listx[1],true));
				
				if(correct.Count > listy.Count)
				{
					
					correct.Add(listx[1]);
					
					return MatchResult.MATCHMORE;
					
				} else {
					
					listx.RemoveAt(1);
					return Match5Check(listx,listy,ref correct);
				}
			}
		}
		
		List<Tile> listxcube = GetListCube(listx,listy[1]);
		List<Tile> listycube = GetListCube(listy,listx[1],true);
		
		
		
		correct.AddRange(GameUtil.Plus2TileList(listx,listy));
		
		correct.AddRange(listxcube);
		correct.AddRange(listycube);
		
		return MatchResult.MATCHMORE;
	}
	

	// cube 찾기
	Tile GetCube(List<Tile> listx, List<Tile> listy){

		return GetCube(listx[1],listy[1]);
	}

	/// <summary>
	/// Only a diagonal pair has a square corner. It checks the cell at (tilex.x, tiley.y): an
	/// origin at (0,0) with (1,0) and (0,1) checks (1,1), which must hold a piece of tilex's
	/// colour.
	/// </summary>
	Tile GetCube(Tile tilex, Tile tiley){

		if(Mathf.Abs(tilex.x - tiley.x) - Mathf.Abs(tilex.y - tiley.y) != 0)
			return null;

		Tile _tile = TileController.GetTileAt(tilex.x,tiley.y);

		if(_tile != null && !_tile.isNullPrimaryProperty() && _tile.GetPrimaryColor() == tilex.GetPrimaryColor()){

			return _tile;
		}
			
		return null;
	}

	/// <summary>
	/// Tests every run tile after the origin against the given tile and returns each square corner
	/// found.
	/// </summary>
	List<Tile> GetListCube(List<Tile> list, Tile tile, bool reverse = false){

		List<Tile> _list = new List<Tile>();

		Tile _tmptile;

		for(int i = 1; i < list.Count; i++){
			
			if(!reverse)
				_tmptile = GetCube(list[i],tile);
			else
				_tmptile = GetCube(tile,list[i]);

			if(_tmptile != null)
			_list.Add(_tmptile);
			
		}

		return _list;
	}

	public int CorrectListCount{

		get{return correctlist.Count;}

	}

	/// <summary>
	/// Plays the combo sound, then executes every selected tile in list order.
	/// </summary>
	public void ProcessList(){
		AudioController.PlaySFX("clear_combo1");
		for(int i = 0; i < correctlist.Count; i++){
			GameplayController.ExecuteTile(correctlist[i], false);			
		}
	}
	
	/// <summary>
	/// Moves a moveable piece with Drop, then lets a spawn tile refill itself if it is now empty.
	/// </summary>
	public void PrimaryPropertyDrop(int changeAt = 0){

		if(primaryproperty != null && primaryproperty.isMoveable){
		primaryproperty.Drop(this,changeAt);
		}

		SpawnCheck();
	}

	public void TileCallDrop(){

		ExecNextDoor = false;

		// Visible tiles holding a moveable piece not already marked isDrop drop. Spawn tiles
		// always go through, so they can refill.
		if((!isInvisible && 
		   !isNullPrimaryProperty() && 
		   primaryproperty.isMoveable && 
            !primaryproperty.isDrop) 
		   || 
		   isSpawnTile)
		{
			PrimaryPropertyDrop();
		}
	}

	public void SpawnCheck(){

		// Only visible, empty spawn tiles spawn.
		if(isSpawnTile && primaryproperty == null && !isInvisible){

					if(SpawnEditorIndex.Count == 0)
						GameplayController.SpawnNormalPrimaryProperty(this);
					else
						GameplayController.SpawnEditorPrimaryProperty(this,SpawnEditorIndex);

		}
		
	}

	/// <summary>
	/// Finds a neighbour this piece can be swapped with for a match. X neighbours are tried before
	/// Y, and an empty tile gives null.
	/// </summary>
	public Tile MatchAvaiavleOnNextDoor(){

		Tile _correctTile = null;

		if(isNullPrimaryProperty())
			return _correctTile;

		_correctTile = MatchAvaiavleOnNextDoor(NextDoorTileX);

		if(_correctTile == null)
			_correctTile = MatchAvaiavleOnNextDoor(NextDoorTileY);

		return _correctTile;
	}

	Tile MatchAvaiavleOnNextDoor(List<Tile> list){

		for(int i = 0; i < list.Count; i++){

			if(!list[i].isNullPrimaryProperty() && list[i].primaryproperty.isMoveable){
				
				// Relies on the order of the effect enum: anything at MAGIC or above swaps with
				// any moveable piece.
				if(primaryproperty.effect >= PrimaryPropertyEffect.MAGIC || list[i].primaryproperty.effect >= PrimaryPropertyEffect.MAGIC){
					return list[i];
				}
				
				if(primaryproperty.effect > PrimaryPropertyEffect.SUGAR && list[i].primaryproperty.effect >= PrimaryPropertyEffect.SUGAR)
				{
					return list[i];
				}
				
				else if(primaryproperty.isMoveable && list[i].primaryproperty.isMoveable && MatchCheck(list[i],true) != MatchResult.FALSE){
					return list[i];
				}
			}
		}

		return null;
	}

	/// <summary>
	/// Calls GC on the primary property before dropping it, so a primary property must be present.
	/// Second properties are left for GC2ndProperty.
	/// </summary>
	public void ResetTile(){
		primaryproperty.GC();
		isInvisible = false;
		primaryproperty = null;
		PortalOut = null;
		PortalIn = null;
		SpawnEditorIndex.Clear();

	}
	// 레빨 포인터 관리를 위한 메서드들
	public void AddSecondProperyty(ISecondProperty p){
		secondpropertys.Add(p);
	}
	
	public void InsertSecondProperty(int index, ISecondProperty secondProperty){
		secondpropertys.Insert(index,secondProperty);
	}
	
	public void RemoveSecondProperty(ISecondProperty secondProperty){
		secondpropertys.Remove(secondProperty);
	}
	
	public void RemoveSecondProperty(int i){
		secondpropertys.RemoveAt(i);
	}
	
	/// <summary>
	/// Index 0 is the bottom layer. Indexes past the end give null.
	/// </summary>
	public ISecondProperty getSecondPropertyAt(int i){
		if(secondpropertys.Count <= i)
			return null;
		
		return secondpropertys[i];
	}
	
	public int SecondPropertyCount{
		
		get{ return secondpropertys.Count;}
	}
	/// <summary>
	/// Layers whose colour is OBJ2NDBA are cast to Object2ndBA so their hidden items are cleared
	/// first. Every layer then gets GC and the stack is emptied.
	/// </summary>
	public void GC2ndProperty(){

		foreach(ISecondProperty p in secondpropertys){
			if(p.color == PropertyColor.OBJ2NDBA){
				((Object2ndBA)p).ClearHiden();
				((Object2ndBA)p).hidenItems = null ;
			}
			p.GC();
		}

		secondpropertys.Clear();
	}
}
