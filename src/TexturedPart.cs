/*
 * On selection, swaps texturingModel's main texture and, when one is assigned, its "_Illum"
 * texture; deselection restores nothing.
 */
using UnityEngine;

public class TexturedPart : MonoBehaviour {

	public Texture tuningTexture;
	public Texture tuningIlluminTexture;
	public Transform texturingModel;
	
	void Start() {
	}
	
	void OnBtnPart(bool selected) {
		if(selected == true) {
			texturingModel.renderer.material.mainTexture = tuningTexture;
			if(tuningIlluminTexture) {
				texturingModel.renderer.material.SetTexture("_Illum", tuningIlluminTexture);
			}
		}
	}
}
