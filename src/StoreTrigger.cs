/*
 * Opens the shop when the player enters this trigger. It switches to the store camera, shows the
 * shop box, refreshes its slots, sets the welcome text and hides the inventory display. Leaving
 * switches back to the main camera and hides the shop, but does not show the inventory display
 * again.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreTrigger : MonoBehaviour {

    public GameObject shopBox;

    StoreMenu storeMenuScript;

    public GameObject camManagerGameObject;

    CameraManager camManagerScript;

    public GameObject inventoryDisplayContainer;

    void Start() {
        camManagerScript = camManagerGameObject.GetComponent<CameraManager>();
        storeMenuScript = shopBox.GetComponent<StoreMenu>();
    }

    void Update() {

    }

    void OnTriggerEnter(Collider other) {

        if (other.gameObject.tag == "Player") { 

            camManagerScript.switchToStoreCamera();

            shopBox.SetActive(true);
            
            storeMenuScript.refreshStoreDisplay();

            storeMenuScript.storeDialog.GetComponent<Text>().text = StoreMenu.WELCOME_TEXT;

            inventoryDisplayContainer.SetActive(false);
        }
    }

    void OnTriggerExit(Collider other) {
        if (other.gameObject.tag == "Player") {

            camManagerScript.switchToMainCamera();

            shopBox.SetActive(false);
        }
    }
}
