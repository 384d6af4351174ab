/*
 * Holds the NGUI widget references for the library dialog, assigned in the Unity inspector and
 * read by other code; it has no behaviour of its own. Header attributes group the fields into
 * common controls and the make-tea sector. For each of six tea colours there is a recipe grid, a
 * tab button, a counter label and a new-item marker.
 */
using UnityEngine;
using Assets.Entities;

public class LibraryDialogLabels : MonoBehaviour {

	[Header("Common")]
	//Common
	public UIButton CloseButton;
    public UIGrid CentralGrid;
    public UILabel CurrentTeaRecipeName;
    public UISprite CurrentTeaRecipeIcon;
    public UILabel CurrentTeaRecipeDescription;
    public UIButton ClaimButton;
    public GameObject OpenTeaPanel;

    [Header("MakeTeaSector")]
    public UIButton MakeTeaButton;
    public UILocalize LearnedTeaTitleLabel;
    public UILabel LearnedTeaDescriptionLabel;

	[Header("Tea recipes grids")]
	//Tea recipes grids
	public UIGrid RightGrid;
	public UIGrid GreenTeaGrid;
	public UIGrid RedTeaGrid;
	public UIGrid YellowTeaGrid;
	public UIGrid WhiteTeaGrid;
	public UIGrid BlackTeaGrid;
	public UIGrid OolongTeaGrid;

	[Header("Tea buttons")]
	//Tea buttons
	public UIButton GreenTeaButton;
	public UIButton RedTeaButton;
	public UIButton YellowTeaButton;
	public UIButton WhiteTeaButton;
	public UIButton BlackTeaButton;
	public UIButton OolongTeaButton;

	[Header("TeaCounter")]
	//TeaCounter
	public UILabel GreenTeaTabLabel;
	public UILabel RedTeaTabLabel;
	public UILabel YellowTeaTabLabel;
	public UILabel WhiteTeaTabLabel;
	public UILabel OolongTeaTabLabel;
	public UILabel BlackTeaTabLabel;

    [Header("NewItems")]
    //NewItems
    public GameObject GreenTeaTabNewItem;
    public GameObject RedTeaTabNewItem;
    public GameObject YellowTeaTabNewItem;
    public GameObject WhiteTeaTabNewItem;
    public GameObject OolongTeaTabNewItem;
    public GameObject BlackTeaTabNewItem;

}
