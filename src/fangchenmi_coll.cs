/*
 * Gates game start behind AntiAddictionUIKit. In test mode, it hides this object and the black
 * cover canvas and does nothing else. Otherwise, it builds a login id by joining the device model,
 * the device unique identifier and the physical address of the first network interface, then
 * starts the kit as a guest with that id. The black canvas is hidden only when the kit's callback
 * reports code 500, at which point EnterGame is called.
 */
using UnityEngine;
using Plugins.AntiAddictionUIKit;
using System.Net.NetworkInformation;
using gameobjects;

public class fangchenmi_coll : MonoBehaviour
{
    public bool is_test;
    public GameObject black_canvas;
    
    void Start()
    {
        datatransf_script.instance.is_test = is_test;
        // Start keeps running after SetActive(false) on its own object, so the test branch below
        // still hides the canvas.
        this.gameObject.SetActive(!is_test);
        
        if(is_test)
        {
            black_canvas.SetActive(false);
        }
        else
        {
            string tmp_object = check_user_id();
            check_fangchenmi(tmp_object);
        }
    }

    public void check_fangchenmi(string u)
    {
        // 设置游戏ID
        var gameID = "YOUR_GAME_ID";
        // 设置环境参数
        var isReleaseVersion = true;
        // 设置屏幕方向
        var isLandscape = false;
        // 设置是否为iOS
        var isIOS = false;
        // Init is called before the guest Startup at the end of this method, so this callback is
        // registered by the time Startup runs.
        AntiAddictionUIKit.Init(gameID, isReleaseVersion, isLandscape, isIOS, (antiAddictionCallbackData) =>
        {
            var code = antiAddictionCallbackData.code;
            var extras = antiAddictionCallbackData.extras;

            if (code == 500)
            {
                AntiAddictionUIKit.EnterGame();
                black_canvas.SetActive(false);
            }
            //Android需要加以下代码
            if (code == 9002)
            {
                // 获取当前设备型号，设备唯一标识符和设备物理地址
                string deviceModel = SystemInfo.deviceModel;
                string deviceUniqueIdentifier  = SystemInfo.deviceUniqueIdentifier;
                string deviceMAC = NetworkInterface.GetAllNetworkInterfaces()[0].GetPhysicalAddress().ToString();
                string loginUser = deviceModel + deviceUniqueIdentifier + deviceMAC;
                AntiAddictionUIKit.Startup(false, loginUser,"");
            }
        }, exception =>
        {
            //代码初始化失败，检查是否传入完整正确参数
        });

        // 游客模式(单机游戏导入)
        AntiAddictionUIKit.Startup(false, u,"");

    }
    
    public string check_user_id()
    {
        // 获取当前设备型号，设备唯一标识符和设备物理地址
        string deviceModel = SystemInfo.deviceModel;
        string deviceUniqueIdentifier  = SystemInfo.deviceUniqueIdentifier;
        string deviceMAC = NetworkInterface.GetAllNetworkInterfaces()[0].GetPhysicalAddress().ToString();
        string loginUser = deviceModel + deviceUniqueIdentifier + deviceMAC;
        // old_code is overwritten and saved only when it does not already contain this id, so
        // repeat launches on the same device leave the saved data untouched.
        global_data tmp = global_data.load_global_data();
        if(!tmp.old_code.Contains(loginUser))
        {
            tmp.old_code = loginUser;
            global_data.save_global_data(tmp);
        }
        return loginUser;
    }

}
