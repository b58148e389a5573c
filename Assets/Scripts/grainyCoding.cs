/*
 * Animates a grain overlay by moving the main texture offset between three positions every ninth
 * frame. On the same ticks it sets the material alpha from SaveManager.selisihgrain.
 */
using UnityEngine;

public class grainyCoding : MonoBehaviour
{
    void Start()
    {
        changeAlpha(0.058f);
    }
    void changeAlpha(float alpha)
    {
       
        Color col = this.renderer.material.color;
        col.a = alpha;
        this.renderer.material.color = col;
    }
    int graintimer=0;
    int togglegrain = 0;
    void Update()
    {
        // Counts frames, so at 60 fps the offset changes about 6.7 times a second.
        graintimer = graintimer + 1;
        if (graintimer > 8)
        {
            togglegrain++;
            if (togglegrain == 1)
            {
                
                this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.4F, 0));
            }
            else if (togglegrain == 2)
            {
               
                this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.2F, 0.3F));
            }
            else
            {
                togglegrain = 0;
               
                this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.1F, 0.4F));
            }
            graintimer = 0;
            // Below 9, alpha is 1 − value/9, with zero or negatives raised to 0.1 first, so 4.5
            // gives 0.5. From 9 up to 10, alpha is 0.058. Values over 950 are reset to 800 with
            // alpha 0.058, and anything between leaves alpha unchanged.
            if (SaveManager.selisihgrain < 9)
            {
                if (SaveManager.selisihgrain <= 0)
                {
                    SaveManager.selisihgrain = 0.1F;
                }
                changeAlpha(1 - (SaveManager.selisihgrain / 9));
            }
            else
            {
                if (SaveManager.selisihgrain < 10)
                {
                    changeAlpha(0.058f);
                }
                if (SaveManager.selisihgrain > 950){
                    SaveManager.selisihgrain = 800;
                    changeAlpha(0.058f);
                }
            }
            
        }
    }
    
}
