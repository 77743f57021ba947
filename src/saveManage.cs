/*
 * Drives a world-save menu with five slots. It reads the save list, labels each slot from the
 * PlayerPrefs keys Save0 to Save4, and lets the player pick, create, delete or enter a world.
 * ChooseWorld records the picked slot and world name, which Delete and Enter then use. Creating or
 * deleting a world reloads the list and the labels, and error messages are shown through the Tips
 * coroutine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.IO;
public class saveManage : MonoBehaviour {
	byte _saveCount;
	string[] saves;
    /// <summary>
    /// The selected slot, 1-based; 0 means no slot is selected.
    /// </summary>
    byte _chose;
	/// <summary>
	/// Lets only one hide timer for the tip panel run at a time.
	/// </summary>
	bool canClick=true;
	// Use this for initialization
	void Awake () {
		initSaveItem();
	}
	void initSaveItem() {
		saves = Serialization.getSaves();
		
		// All five labels are reset to Empty first, so a slot whose key has been cleared does not
		// keep an old name.
		for (int i=0; i<5; i++) {
			transform.Find("Save"+i+"/Text").GetComponent<Text>().text="Empty";
	
		}
		for(int i=0;i<5;i++)
		{
			if(PlayerPrefs.GetString("Save"+i,null).Length>0)
			{
				transform.Find("Save"+i+"/Text").GetComponent<Text>().text=PlayerPrefs.GetString("Save"+i,null);
			}
		}
	}

    /// <summary>
    /// slot is 1-based, so slot 1 maps to saves[0].
    /// </summary>
    public void ChooseWorld(int slot)
    {
        if (saves!=null && saves.Length >= slot)
        {
            WorldDetail.WorldName = saves[slot-1];
            _chose = (byte)slot;
        }
    
    }
	/// <summary>
	/// A world is created only when a name is entered and there are fewer than five saves or no
	/// save list. With four saves the fifth is created; with five, the full tip is shown.
	/// </summary>
	public void CreateNewWorld()
	{
		if(transform.parent.Find("NewWorldInput/InputField").GetComponent<InputField>().text.Length!=0)
		{
			if(saves!=null)
			{
				print(saves.Length);
				if(saves.Length<5)
				{
					Serialization.CreateNewWorld(transform.parent.Find("NewWorldInput/InputField/Text").GetComponent<Text>().text);
					initSaveItem();
					transform.parent.Find("NewWorldInput").gameObject.SetActive(false);
					return;
				}
			}
			if(saves==null)
			{
				Serialization.CreateNewWorld(transform.parent.Find("NewWorldInput/InputField/Text").GetComponent<Text>().text);
				initSaveItem();
				transform.parent.Find("NewWorldInput").gameObject.SetActive(false);
				return;
			}
		}
		if(transform.parent.Find("NewWorldInput/InputField/Text").GetComponent<Text>().text=="")
		{
			StartCoroutine("Tips","Please Input Your World Name");
			return;
		}
		if(saves!=null&&saves.Length>=5)
		{
			StartCoroutine("Tips","Soryy,Saves Item Full,Replace one or waitting for next Version");
		}
	}
    public void Delete()
    {
        if (_chose == 0)
        {
            return;
        }
        // _chose is 1-based, so slot 2 deletes the folder for saves[1].
        DirectoryInfo direct = new DirectoryInfo(Serialization.saveFolderName+"/"+saves[_chose-1]);
        if (direct.Exists)
        {
            
            PlayerPrefs.SetString("Save" + (_chose - 1), null);
            direct.Delete(true);
            // The worlds left move up a slot, so all labels are set again: slot N keeps naming saves[N-1].
            Serialization.LabelSaves();
          
            initSaveItem();
            // Clearing the name and the chosen slot forces a new selection before Enter or Delete acts on a world.
            WorldDetail.WorldName = null;
            _chose = 0;
        }
    }
	IEnumerator Tips(string Tip)
	{
		
		transform.parent.Find("Tips/Text").GetComponent<Text>().text=Tip;
		transform.parent.Find("Tips").gameObject.SetActive(true);
		// If a tip is already showing, its text is still replaced but no second timer starts; the
		// first timer hides the panel after two seconds.
		if(canClick)
		{
		
			canClick=false;
			yield return new WaitForSeconds(2);
			transform.parent.Find("Tips").gameObject.SetActive(false);
			canClick=true;
		
		}
		
	}
	public void Return()
	{
		transform.parent.Find ("NewWorldInput").gameObject.SetActive(false);
	}
	public void Create()
	{
		transform.parent.Find ("NewWorldInput").gameObject.SetActive(true);
	}
    public void Leave()
    {
        transform.parent.gameObject.SetActive(false);
    }
    public void Enter()
    {
        if(saves==null||saves.Length==0)
        {
			// With no saves, Enter creates a world named from the current file time, so the name
			// is all digits, and then loads scene 1.
			string newWorldName=System.DateTime.Now.ToFileTime().ToString();
			Serialization.CreateNewWorld(newWorldName);
			WorldDetail.WorldName=newWorldName;
			Application.LoadLevel(1);

        }
        else if(WorldDetail.WorldName==null)
        {
            StartCoroutine("Tips","Please Select Least One Save Item");
	
        }
        else
        {
            Application.LoadLevel(1);
        }
    }
}
