/*
 * Instantiates a fresh bubble from the prefab named by the say type, adds a ChatCtrl to it and
 * positions it.
 */
using UnityEngine;

public class ChatManager : MonoSingleton<ChatManager>
{
    public void CreateChat(string content ,Vector3 position , SayType sayType = SayType.LeftDialog)
    {
        var chat = Instantiate(ModuleManager.Instance.resManager.Load3DGameObject(sayType.ToString()));
        var chatCtrl = chat.AddComponent<ChatCtrl>();
        chatCtrl.Init(content, position );
    }
}
