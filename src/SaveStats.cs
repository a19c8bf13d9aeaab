/*
 * Keeps per-difficulty game statistics in one shared SaveParameters object and stores it in
 * PlayerPrefs under "Stats" as a Base64 string of BinaryFormatter output. LoadStatistics replaces
 * the shared instance with the stored copy, checking every type through StatsBinder.
 * SaveStatistics writes the current instance, and ResetStatistics writes a fresh, empty one.
 * UpdateValues reloads from storage, then copies the counts into UI labels looked up by name in
 * ControlCenter.allGameObjects. Results recorded through UpdateDictionary or AddToSeen are kept
 * only after SaveStatistics is called.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.Linq;


[System.Serializable]
public class SaveParameters
{
    /// <summary>
    /// Maps difficulty name to board number to that board's kept result. Only the four keys made in
    /// the constructor exist, and the methods index by difficulty without checking, so any other
    /// name throws KeyNotFoundException.
    /// </summary>
    public Dictionary<string, Dictionary<int, ValuesToSave>> GameInformation;
    /// <summary>
    /// Board numbers seen per difficulty; AddToSeen keeps each list free of duplicates.
    /// </summary>
    public Dictionary<string, List<int>> boardSeenList;

    private DateTime time;
    
    public SaveParameters(){
        GameInformation = new Dictionary<string, Dictionary<int, ValuesToSave>>(){
            {"Easy", new Dictionary<int, ValuesToSave>()},
            {"Normal",new Dictionary<int, ValuesToSave>()},
            {"Hard",new Dictionary<int, ValuesToSave>()},
            {"Expert",new Dictionary<int, ValuesToSave>()}};

        boardSeenList = new Dictionary<string, List<int>>(){
            {"Easy", new List<int>()},
            {"Normal",new List<int>()},
            {"Hard",new List<int>()},
            {"Expert",new List<int>()}};
    }



    /// <summary>
    /// A value type, so storing one in the dictionary stores a copy, and changing a field means
    /// replacing the whole entry.
    /// </summary>
    [System.Serializable]
    public struct ValuesToSave{
        public int boardNumber;
        public int numberOfmoves;
        public int numberOfStars;
        public int highScore;
        public bool isPerfect;
        /// <summary>
        /// The parameter order (moves, high score, perfect, stars) differs from the field order, so
        /// callers must pass arguments in this order.
        /// </summary>
        public ValuesToSave(int _boardNumber, int _numberOfmoves, int _highScore, bool _isPerfect, int _numberOfStars){
            boardNumber = _boardNumber;
            numberOfmoves = _numberOfmoves;
            highScore = _highScore;
            isPerfect = _isPerfect;
            numberOfStars = _numberOfStars;
        }
    }

    public DateTime getTime{get{return time;} set{time = value;}}


    /// <summary>
    /// The getter builds an empty instance when this is null, so assigning null gives the next
    /// reader a fresh set of statistics.
    /// </summary>
    static SaveParameters instance;
    public static SaveParameters Instance{
        get{
            if(instance == null){
                instance = new SaveParameters();
            }
            return instance;
        }set{
            instance = value;
        }
    }

    /// <summary>
    /// A board's first result is always stored; a later one replaces it only with strictly fewer
    /// moves, and then replaces it whole, score and stars too. Example: 12 moves stored, so a new
    /// 12 is ignored, while a new 10 replaces it even with a lower highScore.
    /// </summary>
    public void UpdateDictionary(string difficulty, ValuesToSave data){
        if(!GameInformation[difficulty].ContainsKey(data.boardNumber)){
            GameInformation[difficulty].Add(data.boardNumber, data);
        }else{
            int moves = GameInformation[difficulty][data.boardNumber].numberOfmoves;
            if(data.numberOfmoves < moves){
                GameInformation[difficulty][data.boardNumber] = data;
            }
        }
    }




    public void AddToSeen(string difficulty, int boardNumber){
        if(!boardSeenList[difficulty].Contains(boardNumber)){
            boardSeenList[difficulty].Add(boardNumber);
        }
    }

    public bool isSeen(string difficulty, int boardNumber){
        if(boardSeenList[difficulty].Contains(boardNumber)){
            return true;
        }
        return false;
    }



    /// <summary>
    /// Counts boards that have a stored result across all difficulties, not boards in the seen
    /// lists.
    /// </summary>
    public int getTotalBoardsPlayed(){
        int count = 0;
        foreach(string d in GameInformation.Keys){
            count += GameInformation[d].Keys.Count;
        }
        return count;
    }
    /// <summary>
    /// An empty string counts perfect boards in every difficulty; any other value counts only that
    /// difficulty.
    /// </summary>
    public int getTotalBoardsPerfected(string specifiedDifficulty = ""){
        int count = 0;
        if(specifiedDifficulty != string.Empty){
            foreach(int i in GameInformation[specifiedDifficulty].Keys){
                if(GameInformation[specifiedDifficulty][i].isPerfect){count++;}
            }
            return count;
        }

        foreach(string d in GameInformation.Keys){
            foreach(int i in GameInformation[d].Keys){
                if(GameInformation[d][i].isPerfect){count++;}
            }
        }
        return count;
    }

    /// <summary>
    /// Same selection as getTotalBoardsPerfected, summing highScore instead.
    /// </summary>
    public int getTotalHighScore(string specifiedDifficulty = ""){
        int totalScore = 0;

        if(specifiedDifficulty != string.Empty){
            foreach(int i in GameInformation[specifiedDifficulty].Keys){
                totalScore += GameInformation[specifiedDifficulty][i].highScore;
            }
            return totalScore;
        }
        foreach(string d in GameInformation.Keys){
            foreach(int i in GameInformation[d].Keys){
                totalScore += GameInformation[d][i].highScore;
            }
        }
        return totalScore;
    }

    /// <summary>
    /// A board with no stored result reports 0.
    /// </summary>
    public int getBoardHighScore(string difficulty, int boardNumber){
        if(GameInformation[difficulty].ContainsKey(boardNumber)){
            return GameInformation[difficulty][boardNumber].highScore;
        }
        return 0;
    }
}


public class SaveStats : MonoBehaviour {
	
    public static void UpdateValues(){
        // Loading first makes the labels show stored data, which overwrites any unsaved changes in
        // Instance. Each difficulty in difficultySet must also be a GameInformation key, and its
        // three labels must exist in allGameObjects.
        LoadStatistics();
        ControlCenter.allGameObjects["TotalBoardsCleared"].GetComponent<UILabel>().text = SaveParameters.Instance.getTotalBoardsPlayed().ToString();
        ControlCenter.allGameObjects["TotalBoardsClearedPerfect"].GetComponent<UILabel>().text = SaveParameters.Instance.getTotalBoardsPerfected().ToString();

        foreach(string difficulty in ControlCenter.Instance.difficultySet){
            ControlCenter.allGameObjects[difficulty + "ClearedPerfect"].GetComponent<UILabel>().text = SaveParameters.Instance.getTotalBoardsPerfected(difficulty).ToString();
            ControlCenter.allGameObjects[difficulty + "BoardsCleared"].GetComponent<UILabel>().text = SaveParameters.Instance.GameInformation[difficulty].Count.ToString();
            ControlCenter.allGameObjects[difficulty + "BoardsTotal"].GetComponent<UILabel>().text = BoardData.Instance.getTotalBoardsInCurrentDifficulty(difficulty, "puzzledb").ToString();
        }
    }

    public static void SaveStatistics()
    {
        BinaryFormatter bf = new BinaryFormatter();
        MemoryStream ms = new MemoryStream();
        bf.Serialize(ms, SaveParameters.Instance);
        // Base64 lets the binary data be kept in a PlayerPrefs string.
        PlayerPrefs.SetString("Stats", Convert.ToBase64String(ms.GetBuffer()));
        PlayerPrefs.Save();
    }
    public static void ResetStatistics()
    {
        BinaryFormatter bf = new BinaryFormatter();
        MemoryStream ms = new MemoryStream();
        // Reading Instance after clearing it makes the getter create the empty object that is then
        // written.
        SaveParameters.Instance = null;
        bf.Serialize(ms, SaveParameters.Instance);

        PlayerPrefs.SetString("Stats", Convert.ToBase64String(ms.GetBuffer()));
        PlayerPrefs.Save();
    }
    public static void LoadStatistics()
    {
        string str = PlayerPrefs.GetString("Stats");

        // When nothing is stored, the current Instance is left as it is.
        if (!string.IsNullOrEmpty(str))
        {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new StatsBinder();
            MemoryStream ms = new MemoryStream(Convert.FromBase64String(str));
            SaveParameters.Instance = (SaveParameters)bf.Deserialize(ms);
        }
    }

    // Only lets the statistics' own data types through when reading saved data.
    sealed class StatsBinder : System.Runtime.Serialization.SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            // Resolves the name the stream asks for; a null result and a disallowed type both stop
            // deserialization with an exception.
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (type == null || !IsAllowed(type))
            {
                throw new System.Runtime.Serialization.SerializationException("Unexpected type in statistics: " + typeName);
            }
            return type;
        }

        static bool IsAllowed(Type type)
        {
            // An array is judged by its element type.
            if (type.IsArray)
            {
                return IsAllowed(type.GetElementType());
            }
            // Delegates are refused even though they sit in the System namespace.
            if (typeof(Delegate).IsAssignableFrom(type) || type.FullName == "System.DelegateSerializationHolder")
            {
                return false;
            }
            // Only types with no namespace, as SaveParameters has, or from System or
            // System.Collections.Generic pass. A generic type also needs every type argument to
            // pass, so Dictionary<string, List<int>> is checked through string, List<int> and int.
            string ns = type.Namespace ?? string.Empty;
            if (ns != string.Empty && ns != "System" && ns != "System.Collections.Generic")
            {
                return false;
            }
            if (type.IsGenericType)
            {
                foreach (Type arg in type.GetGenericArguments())
                {
                    if (!IsAllowed(arg)) { return false; }
                }
            }
            return true;
        }
    }

}
