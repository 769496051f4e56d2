using UnityEngine;

/// <summary>
/// Health bar over an enemy aircraft, given to each enemy by GameManager.WaveCome. The bar's width
/// follows HealthOfEnemy.HPOfEnemy against the value it had at Start.
/// </summary>
public class enemyHealthBar : MonoBehaviour {

    public float barWidth = 60;
    public float barHeight = 8;
    public float barOffset = 30;

    HealthOfEnemy health;
    float fullHP;

    void Start () {
        health = GetComponent<HealthOfEnemy>();
        fullHP = health.HPOfEnemy;
    }

    void OnGUI () {
        Vector3 screenPos = Camera.main.WorldToScreenPoint(transform.position);
        // Nothing while the enemy is behind the camera.
        if (screenPos.z < 0)
            return;

        GameManager gm = GameManager.instance;
        float width = barWidth * gm.fxscale;
        float height = barHeight * gm.fyscale;
        // GUI space starts at the top of the screen, screen space at the bottom.
        float x = screenPos.x - width / 2;
        float y = Screen.height - screenPos.y - barOffset * gm.fyscale;

        GUI.DrawTexture(new Rect(x, y, width, height), gm.healthbarBG);
        GUI.DrawTexture(new Rect(x, y, width * health.HPOfEnemy / fullHP, height), gm.healthbarHat);
    }
}
