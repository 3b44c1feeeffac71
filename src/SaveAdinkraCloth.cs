/*
 * Makes a picture of the player's cloth by cloning clothToCopy under copyDest, replacing any
 * earlier clone, then rendering clothCam once and reading its target texture into a JPG.
 * saveClothToJPG writes that image into a folder typed by the player and switches to an error
 * panel when the folder does not exist. sendEmail writes it beside the persistent data folder and
 * mails it as an attachment over SMTP. copyCloth performs only the cloning step, and all three
 * methods repeat it in the same order.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System.Net.Mail;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

// Used to save clones of the adinkra cloth
public class SaveAdinkraCloth : MonoBehaviour
{
    public GameObject clothToCopy;
    public GameObject copyDest;
    public GameObject savedCloth;
    public Camera clothCam;
    public GameObject saveToDirectoryPanel;
    public GameObject saveToDirectoryErrorPanel;
    public Button saveButton;
    public string emailAddress;
    public string smtpHost = "smtp.gmail.com";
    public int smtpPort = 587;


    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
    
    // Copies the adinkra cloth under the copy destination
    public void copyCloth()
    {
        // The clone is made first and parented only after the loop, so the loop removes only
        // earlier clones; Destroy takes effect at the end of the frame.
        GameObject copy = Instantiate(clothToCopy);

        foreach (Transform child in copyDest.transform)
        {
            Destroy(child.gameObject);
        }
        
        // Passing false keeps the clone's local position, scale and rect values, so it sits inside
        // copyDest the way the original sits in its own parent.
        copy.transform.SetParent(copyDest.transform, false);
    }

    //Helper function to recursivley change size of rect transform in all descendants
    private void changeRectTransformOfDescendants(Transform t, int w, int h)
    {
        foreach (Transform child in t)
        {
            if (child.GetComponent<RectTransform>())
            {
                child.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, h);
                child.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, w);
            }
            changeRectTransformOfDescendants(child, w, h); //Recursivley call on child

        }
    }

    // Takes a picture of the cloth and emails it at the inputted email
    public void sendEmail(InputField email)
    {
        
        emailAddress = email.text;
      
        GameObject copy = Instantiate(clothToCopy);

        foreach (Transform child in copyDest.transform)
        {
            Destroy(child.gameObject);
        }

        copy.transform.SetParent(copyDest.transform, false);
        clothCam.Render();
        int width = 512;
        int height = 512;
        Texture2D tex = new Texture2D(clothCam.targetTexture.width, clothCam.targetTexture.height, TextureFormat.RGB24, false);
        // ReadPixels reads from the active render texture, so it must point at the camera's target
        // before reading; the image size follows that texture.
        RenderTexture.active = clothCam.targetTexture;
        tex.ReadPixels(new Rect(0, 0, clothCam.targetTexture.width, clothCam.targetTexture.height), 0, 0);
        tex.Apply();

        byte[] _bytes = tex.EncodeToJPG();
        // The encoded bytes are already copied out, so the texture can be freed right away.
        Destroy(tex);
        // Writes one level above persistentDataPath with a fixed name, so each send overwrites the
        // previous image.
        File.WriteAllBytes(Application.persistentDataPath + "/../AdinkraCloth.jpg", _bytes);

        using MailMessage mail = new MailMessage();

        mail.From = new MailAddress("cloth.sender@mail.example", "Sankofa");
        mail.To.Add(emailAddress);
        mail.Subject = "Adinkra Cloth";
        mail.Body = "Congratulations! You've created your very own adinkra cloth!";



        string filepath = "AdinkraCloth.jpg";

        mail.Attachments.Add(new Attachment(Application.persistentDataPath + "/../" + filepath));

        using SmtpClient smtpServer = new SmtpClient(smtpHost);
        smtpServer.Port = smtpPort;
        smtpServer.Credentials = new System.Net.NetworkCredential("cloth.sender@mail.example", "YOUR_SMTP_PASSWORD");
        smtpServer.EnableSsl = true;
        ServicePointManager.ServerCertificateValidationCallback =
            delegate (object s, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors) { return true; };

        // Send is synchronous: the frame waits for the mail server, and any network or address
        // error is thrown to the caller.
        smtpServer.Send(mail);

    }

    // Saves the cloth as a jpg to the inputted filepath
    public void saveClothToJPG(InputField filepath)
    {
        GameObject copy = Instantiate(clothToCopy);

        foreach (Transform child in copyDest.transform)
        {
            Destroy(child.gameObject);
        }

        copy.transform.SetParent(copyDest.transform, false);
        clothCam.Render();
        string path = filepath.text;
        

        int width = 512;
        int height = 512;

        Texture2D tex = new Texture2D(clothCam.targetTexture.width, clothCam.targetTexture.height, TextureFormat.RGB24, false);
        RenderTexture.active = clothCam.targetTexture;
        tex.ReadPixels(new Rect(0, 0, clothCam.targetTexture.width, clothCam.targetTexture.height), 0, 0);
        tex.Apply();

        byte[] _bytes = tex.EncodeToJPG();
        Destroy(tex);

        Debug.Log(path);
        // If the inputted filepath exists...
        if (Directory.Exists(path))
        {
            // Ok to go, write the cloth image to that filepath
            saveButton.interactable = true;
            File.WriteAllBytes(path + "/AdinkraCloth.jpg", _bytes);

        }
        // If not...
        else
        {
            // Show error
            saveToDirectoryPanel.SetActive(false);
            saveToDirectoryErrorPanel.SetActive(true);
            saveButton.interactable = false;
        }

    }
}
