/*
 * Lets an operator send messages through MyServer.Instance in three ways: one nickname with up to
 * six index and count pairs, one index and count to everyone, or every row of the item-send table
 * in batches. Replies to the first two reach callbacks that read the result string from slot 0 of
 * a Photon Hashtable and show it on msg_text. In the batch path, each reply instead appends a line
 * to itemsend_log.txt. A static timer drives the batches by sending the window Send_fr..Send_to of
 * Send_count rows on each tick until the window passes Total_count.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Timers;
using ExitGames.Client.Photon;
using ExitGames.Client;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class Panel_message : MonoBehaviour {

    public Button close_button;
    public Text msg_text;
    public Button send_button;
    public InputField name_inputfield;
    public InputField text_inputfield;
    public InputField index1_inputfield;
    public InputField count1_inputfield;
    public InputField index2_inputfield;
    public InputField count2_inputfield;
    public InputField index3_inputfield;
    public InputField count3_inputfield;
    public InputField index4_inputfield;
    public InputField count4_inputfield;
    public InputField index5_inputfield;
    public InputField count5_inputfield;
    public InputField index6_inputfield;
    public InputField count6_inputfield;

    public Button all_send_button;
    public InputField all_text_inputfield;
    public InputField all_index_inputfield;
    public InputField all_count_inputfield;

    public Button text_send_button;
    /// <summary>
    /// Static, so every instance shares one timer; starting a second batch stops and disposes the
    /// earlier timer before replacing it.
    /// </summary>
    private static System.Timers.Timer aTimer;
    /// <summary>
    /// Inclusive row window for the next timer tick. OnClick_text_send sets it to 0..Send_count-1,
    /// and each tick that does not stop moves both ends forward by Send_count.
    /// </summary>
    private int Send_fr = 0;
    private int Send_to = 0;
    /// <summary>
    /// Rows per tick. With 100 and a 2000 ms interval, a 250-row table takes three ticks: 0..99,
    /// 100..199, then 200..299, where rows 250..299 are skipped.
    /// </summary>
    private int Send_count = 100;
    /// <summary>
    /// Row count of CGameTable.Instance.kInfo_itemsend, taken when a batch starts. Indices at or
    /// above it are skipped, and it decides when the timer stops.
    /// </summary>
    private int Total_count = 0;

    // Use this for initialization
    void Start ()
    {
        close_button.onClick.AddListener(OnClick_close);
        send_button.onClick.AddListener(OnClick_send);

        all_send_button.onClick.AddListener(OnClick_all_send);

        text_send_button.onClick.AddListener(OnClick_text_send);
    }

    /// <summary>
    /// Shows the panel and empties every field, so each opening starts from a blank form.
    /// </summary>
    public void Setup()
    {
        this.gameObject.SetActive(true);
        
        clear_field();
    }

    void clear_field()
    {
        msg_text.text = string.Empty;
        name_inputfield.text = string.Empty;
	    text_inputfield.text = string.Empty;
	    index1_inputfield.text = string.Empty;
	    count1_inputfield.text = string.Empty;
	    index2_inputfield.text = string.Empty;
	    count2_inputfield.text = string.Empty;
	    index3_inputfield.text = string.Empty;
	    count3_inputfield.text = string.Empty;
	    index4_inputfield.text = string.Empty;
	    count4_inputfield.text = string.Empty;
	    index5_inputfield.text = string.Empty;
	    count5_inputfield.text = string.Empty;
	    index6_inputfield.text = string.Empty;
	    count6_inputfield.text = string.Empty;

        all_text_inputfield.text = string.Empty;
	    all_index_inputfield.text = string.Empty;
	    all_count_inputfield.text = string.Empty;
    }

    public void OnClick_close()
    {
        this.gameObject.SetActive(false);        
    }

    public void OnClick_send()
    {
        print ("OnClick_send : ");

        msg_text.text = string.Empty;
        
		string name = name_inputfield.text;
        if(name == string.Empty)
        {
            msg_text.text = "ERROR: Input nickname, plz.";
            return;
        }

		string text = text_inputfield.text;
        if(text == string.Empty)
        {
            msg_text.text = "ERROR: Input message text, plz.";
            return;
        }

		// A slot is sent only when its index field has text, and its count field must then hold an
		// integer, since int.Parse throws on empty or non-numeric text and ends the method before
		// later slots. Each slot is a separate request, so six filled slots give six replies, and
		// msg_text shows whichever reply is handled last.
		if(index1_inputfield.text != string.Empty)
        {
		    int index1 = int.Parse (index1_inputfield.text);
		    int count1 = int.Parse (count1_inputfield.text);

            MyServer.Instance.Rq_MessageSend(name, text, index1, count1, Callback_Rq_MessageSend);
        }

		if(index2_inputfield.text != string.Empty)
        {
		    int index2 = int.Parse (index2_inputfield.text);
		    int count2 = int.Parse (count2_inputfield.text);

            MyServer.Instance.Rq_MessageSend(name, text, index2, count2, Callback_Rq_MessageSend);
        }

		if(index3_inputfield.text != string.Empty)
        {
		    int index3 = int.Parse (index3_inputfield.text);
		    int count3 = int.Parse (count3_inputfield.text);

            MyServer.Instance.Rq_MessageSend(name, text, index3, count3, Callback_Rq_MessageSend);
        }

		if(index4_inputfield.text != string.Empty)
        {
		    int index4 = int.Parse (index4_inputfield.text);
		    int count4 = int.Parse (count4_inputfield.text);

            MyServer.Instance.Rq_MessageSend(name, text, index4, count4, Callback_Rq_MessageSend);
        }
        
		if(index5_inputfield.text != string.Empty)
        {
		    int index5 = int.Parse (index5_inputfield.text);
		    int count5 = int.Parse (count5_inputfield.text);

            MyServer.Instance.Rq_MessageSend(name, text, index5, count5, Callback_Rq_MessageSend);
        }
        
		if(index6_inputfield.text != string.Empty)
        {
		    int index6 = int.Parse (index6_inputfield.text);
		    int count6 = int.Parse (count6_inputfield.text);

            MyServer.Instance.Rq_MessageSend(name, text, index6, count6, Callback_Rq_MessageSend);
        }

        // Only the nickname is cleared, so sending the same text and slots to another player needs
        // just a new nickname.
        name_inputfield.text = string.Empty;
    }

    /// <summary>
    /// Slot 0 of the reply holds the result: "ok" shows success, and anything else is shown after
    /// "error ".
    /// </summary>
    public void Callback_Rq_MessageSend(Hashtable _data)
    {
        string ret = (string)_data[0];
        
        print ("Callback_Rq_MessageSend : " + ret);

        if(ret == "ok")
        {
            msg_text.text = "success";
        }
        else
        {
            msg_text.text = "error " + ret;
        }
    }

    public void OnClick_all_send()
    {
        print ("OnClick_all_send : ");

        msg_text.text = string.Empty;

        string text = all_text_inputfield.text;
        // Empty text returns silently, leaving msg_text blank from the line above. Index and count
        // are parsed only after this check and must be integers.
        if(text == string.Empty)
        {
            return;
        }
        
        int index = int.Parse (all_index_inputfield.text);
        int count = int.Parse (all_count_inputfield.text);

        MyServer.Instance.Rq_MessageSendAll(text, index, count, Callback_Rq_MessageSendAll);
    }
    public void Callback_Rq_MessageSendAll(Hashtable _data)
    {
        string ret = (string)_data[0];
        
        print ("Callback_Rq_MessageSendAll : " + ret);

        if(ret == "ok")
        {
            msg_text.text = "success";
        }
        else
        {
            msg_text.text = "error " + ret;
        }
    }

    /// <summary>
    /// Starts a batch send of every item-send table row: resets the log file, sets the window to
    /// rows 0..Send_count-1 and hands over to the timer.
    /// </summary>
    public void OnClick_text_send()
    {
        print ("OnClick_text_send : ");

        msg_text.text = "sending";

        MyFile.Instance.InitFileDB();
        // Emptied so the log holds only this run's lines from Callback_Rq_MessageSend_item.
        MyFile.Instance.ClearFileDB("itemsend_log.txt");

        Total_count = CGameTable.Instance.kInfo_itemsend.Length;
        Send_fr = 0;
        Send_to = Send_fr + Send_count - 1;
        Timer_start();
        
        // Set right after the timer starts, before any row is sent. The sends happen on later
        // ticks, and their outcomes go to the log file, not this label.
        msg_text.text = "completed";
    }
    /// <summary>
    /// Sends one request per row in the inclusive range _fr.._to, skipping indices past the table
    /// end and null rows. Each reply goes to Callback_Rq_MessageSend_item.
    /// </summary>
    void MessageSend_item(int _fr, int _to)
    {
        for(int ix=_fr; ix<=_to; ++ix)
        {
            if(ix >= Total_count)
            {
                continue;
            }

		    TableInfo_itemsend info = CGameTable.Instance.kInfo_itemsend[ix];
            if(info == null)
            {
                continue;
            }

            string name = info.name;
            string text = info.text;
            int index = info.index;
            int count = info.count;
            
            MyServer.Instance.Rq_MessageSend(name, text, index, count, Callback_Rq_MessageSend_item);
        }
    }
    /// <summary>
    /// Writes one log line per reply, taking the name from slot 2 for both outcomes. Error lines
    /// carry a dashed prefix so they stand out in the file.
    /// </summary>
    public void Callback_Rq_MessageSend_item(Hashtable _data)
    {
        string ret = (string)_data[0];
        
        print ("Callback_Rq_MessageSend : " + ret);

        if(ret == "ok")
        {
            string name = (string)_data[2];
            MyFile.Instance.WriteFile("itemsend_log.txt", "success : " + name);
        }
        else
        {
            string name = (string)_data[2];
            MyFile.Instance.WriteFile("itemsend_log.txt", "------------------- error : " + name);
        }
    }

    
    /// <summary>
    /// Stops and disposes any earlier timer so an older batch stops ticking, then starts a 2000 ms
    /// timer that repeats because AutoReset defaults to true.
    /// </summary>
    private void Timer_start()
    {
        if(aTimer != null)
        {
            aTimer.Stop();
            aTimer.Dispose();
        }
        aTimer = new System.Timers.Timer(2000);
        aTimer.Elapsed += new ElapsedEventHandler(OnTimedEvent);
        aTimer.Enabled = true;
    }
    /// <summary>
    /// Each tick sends the current window, then either stops the timer or advances the window. For
    /// 200 rows, tick 2 sends 100..199; Send_to 199 is below 200, so the window moves to 200..299,
    /// and tick 3 sends nothing and stops. An empty table stops on the first tick because Send_fr 0
    /// &gt;= 0.
    /// </summary>
    private void OnTimedEvent(object source, ElapsedEventArgs e)
    {
        print("The MessageSend_item " + Send_fr + " " + Send_to);

        MessageSend_item(Send_fr, Send_to);

        if(Send_fr >= Total_count || Send_to >= Total_count)
        {
            aTimer.Enabled = false;
        }
        else
        {
            Send_fr = Send_fr + Send_count;
            Send_to = Send_fr + Send_count - 1;
        }
    }
}
