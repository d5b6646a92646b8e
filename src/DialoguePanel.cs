/*
 * Builds a dialogue box as a tree of UI components: a skinned background panel that owns a
 * portrait image, a title label and a body label. The longest create overload does all the work,
 * and the shorter ones pass a null parent with top-left alignment. After creation, setTitle and
 * setDialogue replace label text, and fadeOut drives the alpha of all four parts down to 0.
 */
using UnityEngine;

public class DialoguePanel : TalriNoComponent { 
	public TalriNoPanel bgPanel;
	public TalriNoImage image;
	public TalriNoLabel title;
	public TalriNoLabel text;	
	public static int barSize = 166;
	
	public static DialoguePanel create(string name, Texture2D image, string title, string dialogue, int x, int y, int w, int h, float textRatio, bool rightSide)
	{
		return create (name, image, title, dialogue, x, y, w, h, textRatio, rightSide, null, Align.Top, Align.Left);
	}
	
	public static DialoguePanel create(string name, Texture2D image, string title, string dialogue, int x, int y, int w, int h, float textRatio, bool rightSide, TalriNoComponent parentComponent)
	{
		return create (name, image, title, dialogue, x, y, w, h, textRatio, rightSide, parentComponent, Align.Top, Align.Left);
	}
	
	public static DialoguePanel create(string name, Texture2D image, string title, string dialogue, int x, int y, int w, int h, float textRatio, bool rightSide, TalriNoComponent parentComponent, Align verticalAlign, Align horizontalAlign) {
		GameObject parent = new GameObject();
		TalriNo talrino = TalriNo.instance ();
		DialoguePanel c = parent.AddComponent("DialoguePanel") as DialoguePanel;
		c.attachTransform = c.transform;
		c.setName(name);
		c.register(parentComponent);
		c.bgPanel = TalriNoPanel.create (name + "_dialoguePanel", x, y, w, h, c, verticalAlign, horizontalAlign);
		c.bgPanel.setSkin ("PanelComplexDialogue");
		// The image must be non-null and have a nonzero height. imageWidth is two thirds of the
		// screen height in integer steps, so 1080 gives 360 * 2 = 720. imageHeight is that value
		// times width/height, so a 512x1024 texture gives 720 * 0.5 = 360. rightSide picks which
		// edge of the panel the image is aligned to.
		float imgRatio = (float)image.width / (float)image.height;
		int imageWidth = Screen.height / 3 * 2;
		int imageHeight = Mathf.RoundToInt (imageWidth * imgRatio);
		c.image = TalriNoImage.create (name + "_image", image, -imageHeight/2, 0, imageHeight, imageWidth, c.bgPanel, Align.Middle, rightSide?Align.Right:Align.Left);
		c.image.zorder = c.bgPanel.zorder - 1;
		// The title's y offset scales with textRatio: 1 gives -26, and 1.5 gives floor(-39) = -39.
		c.title = TalriNoLabel.create(name + "_title",title, 48, Mathf.FloorToInt(-26f * textRatio), c.bgPanel);
		c.title.setSkin ("PanelComplexDialogue_Title");
		c.title.setAlignment (Align.Top, Align.Left);
		c.title.setFontScale (textRatio);
		c.text = TalriNoLabel.create(name + "_text",dialogue, 28, 28, c.bgPanel);
		c.text.setSkin ("PanelComplexDialogue_Text");
		c.text.setAlignment (Align.Top, Align.Left);
		c.text.setFontScale (textRatio);
		
		c.w = w;
		c.h = h;
		c.x = x;
		c.y = y;
		c.verticalAlign = verticalAlign;
		c.horizontalAlign = horizontalAlign;
		
		c.masterComponent = c;
		c.talrino = talrino;
		return c;
	}
	
	public void setTitle(string _title) {
		title.setText(_title);
	}
	
	public void setDialogue(string _dialogue) {
		text.setText(_dialogue);
	}

	public override void onSkinChange(string skinName)
	{
	}
	
	public Easing fadeOut () {
		// Eases a value linearly from 1 down to 0. On each step, every part that still exists
		// keeps the RGB of its own skin's textColor and takes the eased value as its alpha. The
		// Easing is returned so the caller can keep working with it.
		return Easing.easeFloat (1, 0, 0.5f, EasingType.Linear).setOnEasingProgressFloat (
			(Easing es, float val) => {
				if (title != null)
					title.setColor (new Color (title.skin.textColor.r, title.skin.textColor.g, title.skin.textColor.b, val));
				if (bgPanel != null)	
					bgPanel.setColor (new Color (bgPanel.skin.textColor.r, bgPanel.skin.textColor.g, bgPanel.skin.textColor.b, val));
				if (text != null)
					text.setColor (new Color (text.skin.textColor.r, text.skin.textColor.g, text.skin.textColor.b, val));
				if (image != null)
					image.setColor (new Color (image.skin.textColor.r, image.skin.textColor.g, image.skin.textColor.b, val));
			});
	}
}
