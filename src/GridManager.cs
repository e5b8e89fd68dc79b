/*
 * Keeps a row of frog cells in step with the frogs standing on them, and runs the king-frog
 * tutorial. GridInfo marks which cells are taken and FrogInfo which of four colour slots is in
 * use. initGridManager seeds both with one frog and createNextFrog fills a random free cell with a
 * free colour; setGridInfo, swapFrog and changeFrogOnTap update the maps as frogs leave, move or
 * change colour. Lookups between frogs and cells go by the distance from a frog's position to a
 * cell's local position, not by stored indices. When the first king frog appears before the Tuts_5
 * key is saved, play freezes and displayKFrogHelpScreen, deletKFMovHelp and kFrogHelpScreen run in
 * that order, with MoveDown and MoveUp looping the hand animation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using IxlaVel.Gaming.Engine;

public class GridManager : MonoBehaviour {
    public List<GameObject> GridList;
    public List<GameObject> FrogList;
    /// <summary>
    /// 1 where a frog stands on the GridList cell of the same index, 0 where the cell is free;
    /// initGridManager sizes it for four cells.
    /// </summary>
    public int[] GridInfo;
    MainClass mClassRef;
    public List<GameObject> nFrogPrefList;
    public List<GameObject> kFrogPrefList;
    /// <summary>
    /// 1 for each colour slot a frog in FrogList uses, in the order Blue, Green, Red, Yellow that
    /// checkFrogColor rebuilds; createNextFrog picks only slots still at 0.
    /// </summary>
    public int[] FrogInfo;
    public GameObject tutorialScreen3;
    public GameObject tutorialScreen4;
    public bool isKFTutsFinish;
    public bool isKingFrogTuts;
    /// <summary>
    /// Selects which hand path MoveDown and MoveUp drive: 1 for the horizontal hint of the first
    /// screen, any other value for the vertical hint of the second.
    /// </summary>
    int helpTutsIndex;
    /// <summary>
    /// Layer saved before the tutorial sets GameEngine.CurrentLayer to "Disable"; kFrogHelpScreen
    /// restores it.
    /// </summary>
    string lastLayer;
    /// <summary>
    /// +1 or -1: the direction from the king frog's cell towards the cell chosen by findNextIndex.
    /// </summary>
    public float hMoveDir;
    float hCurrPos;
    /// <summary>
    /// Hand of whichever tutorial screen is showing; both the tween callbacks and the Destroy calls
    /// reach the screen through it, so it must point at the current screen's hand.
    /// </summary>
    GameObject HandObj;
    public float waitTime;
    /// <summary>
    /// Cell of the king frog while its tutorial runs; its collider is switched back on once the
    /// first hint is shown.
    /// </summary>
    int kingFrogIndex;

	/// <summary>
	/// Arms the king-frog tutorial only when the Tuts_5 key has never been saved.
	/// </summary>
	void Start () {
        isKingFrogTuts = false;
        isKFTutsFinish = false;
        if (!PlayerPrefs.HasKey("Tuts_5"))
        {
            isKingFrogTuts = true;
        }
	}

    /// <summary>
    /// Last tutorial stage: resumes play at time scale 1, removes the second screen and saves
    /// Tuts_5 so the tutorial does not run again. It expects createHelpTuts to have set HandObj to
    /// that screen's direct child Hand, whose parent is the screen root.
    /// </summary>
    public void kFrogHelpScreen()
    {
        MainClass.gamePStateObj = MainClass.GamePlayState.GamePlay;
        Time.timeScale = 1;
        Destroy(HandObj.transform.parent.gameObject);
        PlayerPrefs.SetInt("Tuts_5", 1);
        GameEngine.CurrentLayer = lastLayer;
        isKFTutsFinish = false;
        isKingFrogTuts = false;
    }

    /// <summary>
    /// First stage: clears SwipeDetector's tap and swipe flags, waits waitTime, then sets time
    /// scale 0 and shows the first screen with its Circle on the king frog and a hand sliding
    /// towards the neighbour cell. The tween ignores time scale, so it keeps playing while the game
    /// is frozen. After a further wait the king frog's collider is enabled and
    /// SwipeDetector.isKFrogMove is raised.
    /// </summary>
    IEnumerator displayKFrogHelpScreen(Vector3 pos)
    {
        SwipeDetector.isTapEvent = false;
        SwipeDetector.isSwipeEvent = false;
        yield return StartCoroutine(GameEngine.Wait(waitTime));
        helpTutsIndex = 1;
        MainClass.gamePStateObj = MainClass.GamePlayState.GameHelp;
        Time.timeScale = 0;
        GameObject tempObj = Instantiate(tutorialScreen3) as GameObject;
        Transform tempHandObj = tempObj.transform.FindChild("HandParent");
        Transform sparkObj = tempHandObj.FindChild("Circle");
        sparkObj.localPosition = pos;
        HandObj = tempHandObj.FindChild("RightHand").gameObject;
        // The hand starts 0.5 above the frog at z -3, in front of frogs, which sit at z -1.
        HandObj.transform.position = new Vector3(pos.x, pos.y + 0.5f, -3);
        
        // Example: king frog at x 2 with hMoveDir -1 gives hCurrPos 1, one unit towards the
        // neighbour; MoveDown then brings the hand back to x 2.
        hCurrPos = pos.x + hMoveDir;
        
        iTween.MoveTo(HandObj, iTween.Hash("x", hCurrPos, "time", 0.8f, "easetype", iTween.EaseType.linear, "islocal", true, "ignoretimescale", true, "oncomplete", "MoveDown", "oncompletetarget", this.gameObject));
        setFrogCollider(kingFrogIndex, true);
        yield return StartCoroutine(GameEngine.Wait(1));
        SwipeDetector.isKFrogMove = true;

    }

    public void deletKFMovHelp()
    {
        StartCoroutine(createHelpTuts());
    }
    /// <summary>
    /// Second stage: removes the first screen through HandObj's grandparent, the root above
    /// HandParent, waits 0.4, then shows the second screen with its arrow under the king frog and a
    /// hand bouncing vertically beside it. isKFTutsFinish becomes true one wait after the screen
    /// appears.
    /// </summary>
    IEnumerator createHelpTuts()
    {
        Destroy(HandObj.transform.parent.parent.gameObject);
        yield return StartCoroutine(GameEngine.Wait(0.4f));
        Vector3 kFPos = Vector3.zero;
        // If no frog is named KingFrog, the arrow and hand stay at x 0.
        for (int i = 0; i < FrogList.Count; i++)
        {
            if (FrogList[i].name == "KingFrog")
            {
                kFPos = FrogList[i].transform.position;
                break;
            }
        }

        helpTutsIndex = 2;
        GameObject tempObj = Instantiate(tutorialScreen4) as GameObject;
        Transform sparkObj = tempObj.transform.FindChild("Arrow");
        sparkObj.localPosition = new Vector3(kFPos.x, -1.1f, -3);
        HandObj = tempObj.transform.FindChild("Hand").gameObject;
        HandObj.transform.position = new Vector3(kFPos.x + 0.7f, -3, -4);

        iTween.MoveTo(HandObj, iTween.Hash("y", -1.2f, "time", 0.8f, "easetype", iTween.EaseType.linear, "islocal", true, "ignoretimescale", true, "oncomplete", "MoveDown", "oncompletetarget", this.gameObject));
        yield return StartCoroutine(GameEngine.Wait(1));
        isKFTutsFinish = true;
    }

    /// <summary>
    /// Tween oncomplete callback that alternates with MoveUp. In stage 1 the hand returns from
    /// hCurrPos to hCurrPos - hMoveDir while hidden, so only the slide towards the neighbour is
    /// seen; in stage 2 its RightHand child is hidden while the hand drops to y -3.
    /// </summary>
    void MoveDown()
    {
        if (helpTutsIndex == 1)
        {
            HandObj.renderer.enabled = false;
            iTween.MoveTo(HandObj, iTween.Hash("x", hCurrPos - hMoveDir, "time", 0.4f, "easetype", iTween.EaseType.linear, "islocal", true, "ignoretimescale", true, "oncomplete", "MoveUp", "oncompletetarget", this.gameObject));
        }
        else
        {
            HandObj.transform.FindChild("RightHand").renderer.enabled = false;
            iTween.MoveTo(HandObj, iTween.Hash("y", -3f, "time", 0.4f, "easetype", iTween.EaseType.linear, "islocal", true, "ignoretimescale", true, "oncomplete", "MoveUp", "oncompletetarget", this.gameObject));
        }
    }

    /// <summary>
    /// Shows the hand again, replays the visible leg, then passes control back to MoveDown.
    /// </summary>
    void MoveUp()
    {
        if (helpTutsIndex == 1)
        {
            HandObj.renderer.enabled = true;
            iTween.MoveTo(HandObj, iTween.Hash("x", hCurrPos, "time", 0.8f, "easetype", iTween.EaseType.linear, "islocal", true, "ignoretimescale", true, "oncomplete", "MoveDown", "oncompletetarget", this.gameObject));
        }
        else
        {
            HandObj.transform.FindChild("RightHand").renderer.enabled = true;
            iTween.MoveTo(HandObj, iTween.Hash("y", -1.2f, "time", 0.8f, "easetype", iTween.EaseType.linear, "islocal", true, "ignoretimescale", true, "oncomplete", "MoveDown", "oncompletetarget", this.gameObject));
        }

    }

    /// <summary>
    /// Resets both maps and places the first normal frog; without the Tuts_1 key the cell and
    /// prefab are both fixed at index 0 instead of random.
    /// </summary>
    public void initGridManager() {
        mClassRef = GetComponent<MainClass>();
        GridInfo = new int[4];
        FrogInfo = new int[4];
        for (int  i = 0; i < GridInfo.Length; i++) {
            GridInfo[i] = 0;
            FrogInfo[i] = 0;
        }
        int randIdx = Random.Range(0, GridList.Count);
        int frogIdx = Random.Range(0,nFrogPrefList.Count);
        if (!PlayerPrefs.HasKey("Tuts_1"))
        {
            randIdx = 0;
            frogIdx = 0;
        }

        GameObject tempFrog = Instantiate(nFrogPrefList[frogIdx]) as GameObject;
        Vector3 gridPos = GridList[randIdx].transform.localPosition;
        // Frogs stand 0.34 above their cell at z -1, the same offset used in createNextFrog and
        // swapFrog.
        tempFrog.transform.position = new Vector3(gridPos.x, gridPos.y + 0.34f, -1);
        tempFrog.name = "NormFrog";

        GridInfo[randIdx] = 1;
        // The prefab index doubles as the FrogInfo colour slot.
        FrogInfo[frogIdx] = 1;
        FrogList.Add(tempFrog);
    }

    /// <summary>
    /// Picks a random free cell and a random unused colour slot; nothing spawns when either list is
    /// empty.
    /// </summary>
    public void createNextFrog() {
        List<int> emptyGrid = new List<int>();
        List<int> frogIndex = new List<int>();

        for (int i = 0; i < GridInfo.Length; i++) {
            if (GridInfo[i] == 0)
            {
                emptyGrid.Add(i);
            }
        }

        for (int i = 0; i < FrogInfo.Length; i++)
        {
            if (FrogInfo[i] == 0)
            {
                frogIndex.Add(i);
            }
        }

        if (emptyGrid.Count > 0) {
            if (emptyGrid.Count == 0 || frogIndex.Count == 0)
            {
                return;
            }
            int randIdx = emptyGrid[Random.Range(0, emptyGrid.Count)];
            int frogIdx = frogIndex[Random.Range(0, frogIndex.Count)];

            GameObject tempPref = null;
            string frogName;
            // A king frog replaces the normal one only when FrogList holds exactly three frogs and
            // none is named KingFrog; for example, with frogs in cells 0, 1 and 3, the spawn in
            // cell 2 is a king frog.
            if (FrogList.Count == 3)
            {
                if (isFrogNameAvailable("KingFrog"))
                {
                    tempPref = kFrogPrefList[frogIdx];
                    frogName = "KingFrog";
                }
                else
                {
                    tempPref = nFrogPrefList[frogIdx];
                    frogName = "NormFrog";
                }
            }
            else
            {
                tempPref = nFrogPrefList[frogIdx];
                frogName = "NormFrog";
                // While a king frog is on the board, a new normal frog goes to an empty cell
                // beside it when checkKingFrogGrid finds one; otherwise it keeps the random cell.
                if (!isFrogNameAvailable("KingFrog"))
                {
                    int idx = checkKingFrogGrid();

                    if (idx >= 0)
                    {
                        randIdx = idx;
                    }
                }
            }

            GameObject tempFrog = Instantiate(tempPref) as GameObject;
            Vector3 gridPos = GridList[randIdx].transform.localPosition;
            tempFrog.transform.position = new Vector3(gridPos.x, gridPos.y + 0.34f, -1);
            tempFrog.name = frogName;

            GridInfo[randIdx] = 1;
            FrogInfo[frogIdx] = 1;
            FrogList.Add(tempFrog);

            SoundManager.PlaySound(8);
            
            
            // For the first king frog before the tutorial was seen: disables input through the
            // layer, points the hint at a neighbour cell, turns off colliders on that neighbour
            // and on the king frog, asks the flies manager for a fly there, then starts the first
            // stage.
            if (frogName == "KingFrog" && !PlayerPrefs.HasKey("Tuts_5"))
            {
                lastLayer = GameEngine.CurrentLayer;
                GameEngine.CurrentLayer = "Disable";
                // Example: a king frog in cell 2 gives neighbour 1 and hMoveDir -1; in cell 0 it
                // gives neighbour 1 and hMoveDir +1.
                int nextFlyIdx = findNextIndex(randIdx);
                
                if (nextFlyIdx > randIdx)
                {
                    hMoveDir = 1;
                }
                else
                {
                    hMoveDir = -1;
                }

                waitTime = 0.7f;
                
                kingFrogIndex = randIdx;
                setFrogCollider(nextFlyIdx, false);
                setFrogCollider(randIdx, false);
                mClassRef.fliesManagerRef.createScarryFly(nextFlyIdx, frogIdx, randIdx);
                StartCoroutine(displayKFrogHelpScreen(tempFrog.transform.position));
            }
        }
    }

    /// <summary>
    /// Neighbour cell for the tutorial fly: 1 for cell 0, 2 for cell 3 or above, otherwise the cell
    /// to the left.
    /// </summary>
    int findNextIndex(int currIndex)
    {
        if (currIndex == 0)
        {
            return 1;
        }
        else if (currIndex >= 3)
        {
            return 2;
        }
        return currIndex - 1;
    }

    /// <summary>
    /// True when no frog in FrogList carries that name.
    /// </summary>
    bool isFrogNameAvailable(string fName)
    {
        for (int i = 0; i < FrogList.Count; i++)
        {
            if (FrogList[i].name == fName)
            {
                return false;
            } 
        }

        return true;
    }

    /// <summary>
    /// Empty cell beside the king frog, or -1 when there is no king frog, it stands on no cell, or
    /// its neighbours are taken; middle cells prefer the left neighbour.
    /// </summary>
    int checkKingFrogGrid()
    {
        int currIdx = -1;
        for (int i = 0; i < FrogList.Count; i++)
        {
            if (FrogList[i].name == "KingFrog")
            {
                currIdx = getCurrFrogIndex(FrogList[i]);
                break;
            }
        }

        if (currIdx < 0)
        {
            return currIdx;
        }

        if (currIdx == 0)
        {
            if (GridInfo[1] == 0)
            {
                return 1;
            }
        }
        else if (currIdx >= 3)
        {
            if (GridInfo[2] == 0)
            {
                return 2;
            }
        }
        else
        {
            if (GridInfo[currIdx - 1] == 0)
            {
                return currIdx - 1;
            }
            else if (GridInfo[currIdx + 1] == 0)
            {
                return currIdx + 1;
            }
        }

        return -1;
    }

    /// <summary>
    /// Does nothing when no frog stands on the cell.
    /// </summary>
    void setFrogCollider(int index, bool isCollider)
    {
        GameObject tempObj = frogOnCell(index);
        if (tempObj != null)
        {
            tempObj.GetComponent<FrogAnimationController>().setFrogCollider(isCollider);
        }
    }

    /// <summary>
    /// First cell within 1.1 units of the frog's position, or -1 when none is that close.
    /// </summary>
    public int getCurrFrogIndex(GameObject currFrog) {
        for (int i = 0; i < GridList.Count; i++) {
            if (Vector3.Distance(currFrog.transform.position, GridList[i].transform.localPosition) < 1.1f) {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// currFrog is the tapped child with the collider; its parent is the frog that moves. A
    /// positive swipeId moves right, any other value left. An empty neighbour takes the frog and
    /// the two GridInfo flags trade places; an occupied neighbour swaps both frogs and leaves
    /// GridInfo as it is, since both cells stay taken. Nothing happens at either end of the row or
    /// when either frog's collider is off, as during the tutorial.
    /// </summary>
    public void swapFrog(GameObject currFrog, int swipeId) {
        if (!currFrog.collider.enabled)
        {
            return;
        }
        currFrog = currFrog.transform.parent.gameObject;
        int currIdx = getCurrFrogIndex(currFrog);
        // At 0.02 s the move is almost instant, and these tweens ignore time scale.
        float swapTime = 0.02f;

        if (swipeId > 0) {
            if (currIdx < GridList.Count - 1) {
                GameObject otherFrog = frogOnCell(currIdx + 1);
                if (otherFrog == null)  // for right shify
                {
                    GridInfo[currIdx] = 0;
                    GridInfo[currIdx+1] = 1;
                    Vector3 gridPos = GridList[currIdx + 1].transform.localPosition;
                    iTween.MoveTo(currFrog, iTween.Hash("position", new Vector3(gridPos.x, gridPos.y + 0.34f, -1), "time", swapTime, "ignoretimescale", true, "easetype", iTween.EaseType.linear, "oncomplete", "moveCompleted", "oncompletetarget", this.gameObject));
                }
                else {  // for right swap
                    // Only the neighbour's first child tagged frog is checked; a disabled collider
                    // there cancels the swap.
                    foreach (Transform tempChild in otherFrog.transform)
                    {
                        if (tempChild.tag == "frog")
                        {
                            if (!tempChild.collider.enabled)
                            {
                                return;
                            }
                            break;
                        }
                    }

                    Vector3 gridPos = GridList[currIdx + 1].transform.localPosition;
                    iTween.MoveTo(currFrog, iTween.Hash("position", new Vector3(gridPos.x, gridPos.y + 0.34f, -1), "time", swapTime, "ignoretimescale", true, "easetype", iTween.EaseType.linear, "oncomplete", "moveCompleted", "oncompletetarget", this.gameObject));
                    gridPos = GridList[currIdx].transform.localPosition;
                    iTween.MoveTo(otherFrog, iTween.Hash("position", new Vector3(gridPos.x, gridPos.y + 0.34f, -1), "time", swapTime, "ignoretimescale", true, "easetype", iTween.EaseType.linear));
                }
            }
            else { 
                return;
            }
        }
        else {
            if (currIdx > 0)
            {
                GameObject otherFrog = frogOnCell(currIdx - 1);
                if (otherFrog == null)  // for left shify
                {
                    GridInfo[currIdx] = 0;
                    GridInfo[currIdx - 1] = 1;
                    Vector3 gridPos = GridList[currIdx - 1].transform.localPosition;
                    iTween.MoveTo(currFrog, iTween.Hash("position", new Vector3(gridPos.x, gridPos.y + 0.34f, -1), "time", swapTime, "ignoretimescale", true, "easetype", iTween.EaseType.linear, "oncomplete", "moveCompleted", "oncompletetarget", this.gameObject));
                }
                else {  // for left swap
                    foreach (Transform tempChild in otherFrog.transform)
                    {
                        if (tempChild.tag == "frog")
                        {
                            if (!tempChild.collider.enabled)
                            {
                                return;
                            }
                            break;
                        }
                    }

                    Vector3 gridPos = GridList[currIdx - 1].transform.localPosition;
                    iTween.MoveTo(currFrog, iTween.Hash("position", new Vector3(gridPos.x, gridPos.y + 0.34f, -1), "time", swapTime, "ignoretimescale", true, "easetype", iTween.EaseType.linear, "oncomplete", "moveCompleted", "oncompletetarget", this.gameObject));
                    gridPos = GridList[currIdx].transform.localPosition;
                    iTween.MoveTo(otherFrog, iTween.Hash("position", new Vector3(gridPos.x, gridPos.y + 0.34f, -1), "time", swapTime, "ignoretimescale", true, "easetype", iTween.EaseType.linear));
                }

            }
            else {
                return;
            }
        }
    }

    /// <summary>
    /// Target of the oncomplete message from the moving frog's tween; it has no work to do.
    /// </summary>
    void moveCompleted()
    {

    }

    /// <summary>
    /// First frog within 1.1 units of the cell, or null; index must be a valid GridList index.
    /// </summary>
    public GameObject frogOnCell(int index)
    {
        for (int  i = 0; i < FrogList.Count;i++ )
        {
            if (Vector3.Distance(FrogList[i].transform.position, GridList[index].transform.localPosition) < 1.1f)
            {
                return FrogList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Removes the frog within 0.4 of frogPos, frees its colour, and frees the cell within 1.1 of it. Each loop stops
    /// at its first match.
    /// </summary>
    public void setGridInfo(Vector3 frogPos) {
        for (int i = 0; i < FrogList.Count; i++) {
            if (Vector3.Distance(frogPos, FrogList[i].transform.position) < 0.4f) {
                // Removing shifts later items down, so the loop must stop after this match.
                FrogList.Remove(FrogList[i]);
                checkFrogColor();
                break;
            }
        }

        for (int i = 0; i < GridList.Count; i++) {
            if (Vector3.Distance(frogPos, GridList[i].transform.localPosition) < 1.1f) {
                GridInfo[i] = 0;
                break;
            }
        }
    }

    /// <summary>
    /// Replaces the tapped frog with one of the same kind, king or normal, at the same spot. Each
    /// colour name picks the FrogInfo slot after its own, wrapping Yellow to 0: Blue gives 1, Green
    /// 2, Red 3; an unknown name keeps 0. The new frog is added before the old root is removed and
    /// destroyed, then checkFrogColor rebuilds the slots. GridInfo is untouched because the cell
    /// stays taken.
    /// </summary>
    public void changeFrogOnTap(GameObject currFrog)
    {
        if (!currFrog.collider.enabled)
        {
            return;
        }
        int frogIdx = 0;
        string frogName = string.Empty;
        List<GameObject> tempPref = null;
        if (currFrog.transform.parent.name == "KingFrog")
        {
            tempPref = kFrogPrefList;
            frogName = "KingFrog";
        }
        else
        {
            tempPref = nFrogPrefList;
            frogName = "NormalFrog";
        }

        if (currFrog.name == "Blue")
        {
            frogIdx = 1;
        }
        else if (currFrog.name == "Green")
        {
            frogIdx = 2;
        }
        else if (currFrog.name == "Red")
        {
            frogIdx = 3;
        }
        else if (currFrog.name == "Yellow")
        {
            frogIdx = 0;
        }

        if (currFrog.collider.enabled)
        {
            GameObject tempFrog = Instantiate(tempPref[frogIdx]) as GameObject;

            tempFrog.transform.position = currFrog.transform.parent.position;
            tempFrog.name = frogName;

            FrogList.Add(tempFrog);
            
            if (FrogList.Contains(currFrog.transform.parent.gameObject))
            {
                FrogList.Remove(currFrog.transform.parent.gameObject);
            }
            Destroy(currFrog.transform.parent.gameObject);

            checkFrogColor();

            SoundManager.PlaySound(7);
        }        
    }

    /// <summary>
    /// Rebuilds FrogInfo from scratch: every slot is cleared, then each frog's first child tagged
    /// frog with a known colour name sets its slot, so colours of removed or changed frogs become
    /// free for createNextFrog.
    /// </summary>
    public void checkFrogColor() {
        for (int i = 0; i < FrogInfo.Length; i++) {
            FrogInfo[i] = 0;
        }

        for (int i = 0; i < FrogList.Count; i++) {
            foreach (Transform child in FrogList[i].transform)
            {
                if (child.tag == "frog") {
                    if (child.name == "Blue") {
                        FrogInfo[0] = 1;
                        break;
                    }else if (child.name == "Green") {
                        FrogInfo[1] = 1;
                        break;
                    }else if (child.name == "Red") {
                        FrogInfo[2] = 1;
                        break;
                    }else if (child.name == "Yellow") {
                        FrogInfo[3] = 1;
                        break;
                    }
                }
            }
        }
    }
}
