/*
 * Fills the per-world photo page when a book is opened and routes clicks on its cards to the
 * detail screen. OnOpenBook reads the stored library image list and keeps the entries whose
 * WorldID matches. It spawns one card per kept entry, with that entry's lock and new-reward state.
 * ClickOpen sends on the world id that this call stored.
 */
using strange.extensions.mediation.impl;
using QuadaTix.Framework;

public class BookPagesMediator : Mediator
{
	private int _worldId;

	[Inject]
	public BookPagesView view { get; set; }


	[Inject]
	public ICurrentUserModel User { get; set; }


	[Inject]
	public LibraryOpenBookSignal LibraryOpenBookSignal { get; set; }


	[Inject]
	public LibraryShowDetailSignal LibraryShowDetailSignal { get; set; }


    [Inject]
    public DoNotificationsSignal DoNotificationsSignal { get; set; }


	public override void OnRegister()
	{
		view.ClickImageSignal.AddListener( ClickOpen );
		LibraryOpenBookSignal.AddListener( OnOpenBook );
	}


	public override void OnRemove()
	{
		view.ClickImageSignal.RemoveListener( ClickOpen );
		LibraryOpenBookSignal.RemoveListener( OnOpenBook );

	}

	void OnOpenBook( int neededWorldId )
	{
		view.Show();

		this._worldId = neededWorldId;
		view.Clear();

		var libImagesJson = Singleton<DataManagement>.Instance.Get( Config.DatakeyLibraryImages ).Value;
		var imagesList = MiniJSON.Json.Deserialize( libImagesJson ) as System.Collections.Generic.List<object>;

		for( int i = 0; i < imagesList.Count; i++ )
		{
			var imgData = ( System.Collections.Generic.Dictionary<string, object> )imagesList[ i ];

			var thumb = imgData[ "Thumb" ] as string;
			var large = imgData[ "Large" ] as string;
			var worldId = System.Convert.ToInt32( imgData[ "WorldID" ] );

			// show only images from this world
			if( worldId != neededWorldId )
			{
				continue;
			}

			var locked = User.profile.Photo.HasUnlocked( thumb );

			bool isLocked = false;
			bool hasNewUnlock = false;

			if( locked == UnlockedStatus.Locked )
			{
				// locked but not unlocked
				isLocked = true;
			}
			else if( locked == UnlockedStatus.UnlockedNewReward )
			{
				hasNewUnlock = true;
			}

			var go = view.SpawnPrefab( thumb, large, isLocked, hasNewUnlock );
			// Pooled cards may still show a badge from an earlier use, so each card is reset
			// before the new-reward case turns it back on.
			view.SetNotif( go, false );

			if( hasNewUnlock )
			{
				view.SetNotif( go, hasNewUnlock );
			}

		}
	}

	void ClickOpen( string thumb, string largeName, bool newUnlock, UnityEngine.GameObject obj )
	{

		if( newUnlock == true )
		{
			// Opening a new reward records it through AddUnlocked, refreshes notifications and
			// hides this card's badge before leaving for the detail screen.
			User.profile.Photo.AddUnlocked( thumb, true );

			DoNotificationsSignal.Dispatch();

			view.SetNotif( obj, false );
		}

		view.Hide();
		LibraryShowDetailSignal.Dispatch( largeName, _worldId );
	}
}
