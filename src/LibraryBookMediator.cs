/*
 * Drives one book button in the library. Clicking it opens that book's page for the view's World
 * and hides the button. Each counter recalculation counts that world's images and how many of them
 * are not locked.
 */
using strange.extensions.mediation.impl;
using System.Collections.Generic;
using QuadaTix.Framework;
using MiniJSON;
using System;


public class LibraryBookMediator : Mediator
{
	[Inject]
	public LibraryBookView view { get; set; }

	[Inject]
	public ICurrentUserModel User { get; set; }

	[Inject]
	public LibraryCalculatePhotoCounter LibraryCalculatePhotoCounter { get; set; }

	[Inject]
	public LibraryOpenBookSignal LibraryOpenBookSignal { get; set; }



	public override void OnRegister()
	{
		view.ClickBookSignal.AddListener( OnClickBook );
		LibraryCalculatePhotoCounter.AddListener( OnCalcCounter );
	}

	public override void OnRemove()
	{
		view.ClickBookSignal.RemoveListener( OnClickBook );
		LibraryCalculatePhotoCounter.RemoveListener( OnCalcCounter );
	}


	void OnClickBook()
	{
		// The World enum value is passed as its int, to match the WorldID numbers in the image
		// data.
		LibraryOpenBookSignal.Dispatch( (int)view.World );
		view.Hide();
	}

	void OnCalcCounter()
	{
		var total = 0;
		var unlocked = 0;

		var libImagesJson = Singleton<DataManagement>.Instance.Get( Config.DatakeyLibraryImages ).Value;
		var imagesList = Json.Deserialize( libImagesJson ) as System.Collections.Generic.List<object>;

		for ( var i = 0; i < imagesList.Count; i++ )
		{
			var imgData = (Dictionary<string, object>)imagesList[ i ];

			var worldId = Convert.ToInt32( imgData[ "WorldID" ] );

			// show only images from this world
			if ( worldId != (int)view.World )
			{
				continue;
			}

			total++;

			var thumb = imgData[ "Thumb" ] as string;

			var unlocks = User.profile.Photo.HasUnlocked( thumb );

			// Both plain unlocks and new rewards count, so a world with 5 images of which 2 are
			// locked shows 3/5.
			if ( unlocks != UnlockedStatus.Locked )
			{
				unlocked++;
			}
		}

		view.UpdateCounter( unlocked, total );
	}

}
