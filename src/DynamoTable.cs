/*
 * Maps game and user records onto DynamoDB tables through a small attribute model. DynamoAttribute
 * wraps one named AttributeValue as either a string or a string set. DynamoItem keeps a list of
 * uniquely named attributes and turns it into a SET update expression. DynamoObject uses both to
 * read an item by its id and to write changes back through the shared DynamoManager client, so
 * tableName must be set before get or update runs. DynamoGame searches the game tables in turn,
 * and DynamoUser writes its device list as one JSON string.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Amazon.CognitoIdentity.Model;
using Amazon.DynamoDBv2;

public class DynamoGame : DynamoObject
{
	/// <summary>
	/// Sets the table the constructor picks, and is the only input getTable reads.
	/// </summary>
	public GameState currentState = GameState.Created;

	public DynamoGame(){}
	public DynamoGame ( GameState state)
	{
		currentState = state;
		// Only this constructor sets tableName here; the parameterless one leaves it unset until
		// checkTable assigns one.
		tableName = getTable (state);
	}

	/// <summary>
	/// Returns the configured table for currentState; any value outside the four handled states
	/// falls back to the created-games table.
	/// </summary>
	private string getTable (GameState state) {
		switch( currentState){
		case GameState.Created: 
			return GeneralConfig.DYNAMO_TABLE_QE_GAME_CREATED; 
		case GameState.Pending: 
			return GeneralConfig.DYNAMO_TABLE_QE_GAME_PENDING; 
		case GameState.InProgress: 
			return GeneralConfig.DYNAMO_TABLE_QE_GAME_PROGRESS; 
		case GameState.Finished: 
			return GeneralConfig.DYNAMO_TABLE_QE_GAME_FINISHED; 
		default : 
			return GeneralConfig.DYNAMO_TABLE_QE_GAME_CREATED; 
		}
	}

	/// <summary>
	/// Looks the id up in the created, pending, in-progress and finished tables, in that fixed
	/// order, and starts each lookup only after the previous one reports no item. The first table
	/// holding the item ends the search, leaving tableName and data pointing at it, and the
	/// callback carries only that lookup's error. A failed lookup counts as not found, so the
	/// search moves on. When nothing is found, the callback gets the finished-table lookup's error,
	/// which is "none" if that request succeeded.
	/// </summary>
	public void retrieveTable ( string id, Action<ErrorDynamo> callback ) 
	{
		List<string> tables = new List<string> ();
		tables.Add (getTable(GameState.Created));
		tables.Add (getTable(GameState.Pending));
		tables.Add (getTable(GameState.InProgress));
		tables.Add (getTable(GameState.Finished));
		tables.Remove ( getTable(currentState));
		tables.Insert (0, getTable(currentState));

		checkTable (GeneralConfig.DYNAMO_TABLE_QE_GAME_CREATED, id, delegate(bool isCreated, ErrorDynamo err1 ){

			if( isCreated == true){
				if( callback != null) callback(err1);
			}else{

				checkTable (GeneralConfig.DYNAMO_TABLE_QE_GAME_PENDING, id, delegate(bool isPending, ErrorDynamo err2 ){
					
					if( isPending == true){
						if( callback != null) callback(err2);
					}else{

												checkTable (GeneralConfig.DYNAMO_TABLE_QE_GAME_PROGRESS, id, delegate(bool isProgress, ErrorDynamo err3 ){
													
							if( isProgress == true){
								if( callback != null) callback(err3);
							}else{

														checkTable (GeneralConfig.DYNAMO_TABLE_QE_GAME_FINISHED, id, delegate(bool isFinished, ErrorDynamo err4 ){
															
								// This is the last table, so its error is passed on whether or not
								// the item was found.
								if( callback != null) callback(err4);
							});
							}
						});
					}
				});
			}
		});
	}

	/// <summary>
	/// Points tableName at the table before get, because get reads it. Reports found only when the
	/// request succeeded and left at least one attribute in data. Because setData strips the id, an
	/// item holding nothing but its id is reported as not found.
	/// </summary>
	void checkTable ( string table, string id, Action<bool, ErrorDynamo> callback) {
		tableName = table;
		get (id, delegate(ErrorDynamo err) {
			if( err.name != "none"){
				if( callback != null) callback( false, err);
			}else{
				if( !data.exist() ){
					if( callback != null) callback( false, err);
				}else{
					if( callback != null) callback( true, err);
				}
			}
		});
	}

	/// <summary>
	/// Returns the base dictionary with "rounds" turned from its stored JSON string into parsed
	/// objects, so Game.Update receives the rounds as structured data.
	/// </summary>
	public override Dictionary<string, object> toData ()
	{
		Dictionary<string, object> jData = base.toData ();
		// Removed first because Dictionary.Add throws on a key that already exists.
		jData.Remove ("rounds");
		object rounds = MiniJSON.Json.Deserialize ( getData("rounds") );
		jData.Add ("rounds", rounds);
		return jData;

	}
}
public class DynamoUser : DynamoObject
{
	
	/// <summary>
	/// Device endpoints of this user; updateDevice writes the whole list on each change, not a
	/// single entry.
	/// </summary>
	public List<string> devices = new List<string>();
	
	public DynamoUser ()
	{
		tableName = GeneralConfig.DYNAMO_TABLE_QE_USER;
	}
	
	/// <summary>
	/// An endpoint already in the list makes no request and reports "none". Otherwise the list
	/// changes before the write and stays changed if the write fails.
	/// </summary>
	public void addDevice (string endPointArn, Action<ErrorDynamo> callback) {
		if (devices.Contains (endPointArn)) {
			if( callback != null) callback(new ErrorDynamo("none"));
			return;
		}
		
		devices.Add (endPointArn);
		updateDevice (delegate(ErrorDynamo err) {
			if( callback != null) callback(err);
		});
	}
	
	/// <summary>
	/// Mirrors addDevice: an endpoint not in the list is reported as "none" and no request is made.
	/// </summary>
	public void removeDevice (string endPointArn, Action<ErrorDynamo> callback) {
		if (!devices.Contains (endPointArn)) {
			if( callback != null) callback(new ErrorDynamo("none"));
			return;
		}
		
		devices.Remove (endPointArn);
		updateDevice (delegate(ErrorDynamo err) {
			if( callback != null) callback(err);
		});
	}
	
	/// <summary>
	/// Stores the whole list as one string attribute "devices" holding its JSON array text, then
	/// sends it through update, which skips the write when this object has no id.
	/// </summary>
	private void updateDevice ( Action<ErrorDynamo> callback ) {
		DynamoItem data = new DynamoItem ();
		data.add ("devices", new Amazon.DynamoDBv2.Model.AttributeValue ( MiniJSON.Json.Serialize(devices) ));

		foreach (string tmpDevice in devices) {
			UnityEngine.Debug.Log (tmpDevice);
		}
		UnityEngine.Debug.Log (MiniJSON.Json.Serialize(devices));

		update (data, delegate(ErrorDynamo err) {
			if( callback != null) callback(err);
		});
	}
	
}




/// <summary>
/// One named DynamoDB attribute whose kind, string (S) or string set (SS), is fixed when it is
/// built and then drives every later get and set.
/// </summary>
public class DynamoAttribute
{
	public enum TYPE {
		S,
		SS,
	}
	
	public TYPE type;
	public string name;
	public Amazon.DynamoDBv2.Model.AttributeValue attributeValue;
	
	
	public DynamoAttribute ( string _name )
	{
		name = _name;
		attributeValue = new Amazon.DynamoDBv2.Model.AttributeValue();
		setType();
	}
	public DynamoAttribute ( string _name, Amazon.DynamoDBv2.Model.AttributeValue _attributeValue )
	{
		name = _name;
		attributeValue = _attributeValue;
		setType();
	}
	/// <summary>
	/// An attribute counts as a set only if its SS list has at least one entry; anything else,
	/// including a fresh empty AttributeValue, is treated as a string.
	/// </summary>
	private void setType ( )
	{
		if ( IsSetSS(attributeValue) ) {
			type = TYPE.SS;
		} else {
			type = TYPE.S;
		}
	}
	
	private bool IsSetSS ( Amazon.DynamoDBv2.Model.AttributeValue attributeValue )
	{
		return attributeValue != null && attributeValue.SS != null && attributeValue.SS.Count > 0;
	}
	
	/// <summary>
	/// Converts the value to the attribute's fixed kind, so a list given to a string attribute goes
	/// through CastUtils.getString instead of changing the type.
	/// </summary>
	public void setValue ( object value) {
		switch ( type ) {
		case TYPE.S:
			setValueS ( CastUtils.getString(value) );
			break;
		case TYPE.SS:
			setValueSS ( CastUtils.getListString(value) );
			break;
		}
	}
	
	private void setValueS ( string value ) {
		attributeValue.S = value;
	}
	private void setValueSS ( List<string> value) {
		attributeValue.SS = value;
	}
	
	public object getValue ( ) {
		switch ( type ) {
		case TYPE.S:
			return getValueS ( );
		case TYPE.SS:
			return getValueSS ( );
		default:
			return null;
		}
	}
	public string getValueS ( ) {
		return attributeValue.S;
	}
	public List<string> getValueSS ( ) {
		return attributeValue.SS;
	}
	
	/// <summary>
	/// Single-entry map, used as the Key of get and update requests.
	/// </summary>
	public Dictionary<string, Amazon.DynamoDBv2.Model.AttributeValue > getAttribute () {
		Dictionary<string, Amazon.DynamoDBv2.Model.AttributeValue > attr = new Dictionary<string, Amazon.DynamoDBv2.Model.AttributeValue>();
		attr.Add ( name, attributeValue );
		return attr;
	}
	
	/// <summary>
	/// Invalid when the name is empty or when a string attribute holds the empty string, and
	/// generateUpdateExpression leaves such attributes out. A set attribute passes as long as it
	/// has a name.
	/// </summary>
	public bool isValid () {
		if ( name == string.Empty) {
			return false;
		}
		
		switch ( type ) {
		case TYPE.S:
			if ( getValueS() == string.Empty) {
				return false;
			}
			break;
		case TYPE.SS:
			break;
		}
		
		return true;
	}
}
/// <summary>
/// Ordered list of attributes with unique names, plus the update expression and value map that
/// generateUpdateExpression builds from them.
/// </summary>
public class DynamoItem
{
	public List<DynamoAttribute> attributes = new List<DynamoAttribute>();
	public string updateExpression = string.Empty;
	public Dictionary<string, Amazon.DynamoDBv2.Model.AttributeValue> updateExpressionAttributeValues =  new Dictionary<string, Amazon.DynamoDBv2.Model.AttributeValue>();
	
	
	public DynamoItem ()
	{
	}
	public void addRange ( DynamoItem item ) {
		foreach ( var mAttribute in item.attributes ) {
			add ( mAttribute );
		}
	}
	/// <summary>
	/// Empty names are dropped without any error.
	/// </summary>
	public void add ( string name, Amazon.DynamoDBv2.Model.AttributeValue attr ) {
		if ( name == string.Empty ) {
			return;
		}
		
		add ( new DynamoAttribute( name, attr ) );
	}
	/// <summary>
	/// Removing by name first keeps names unique: adding "level" twice leaves only the second one.
	/// </summary>
	public void add ( DynamoAttribute attr ) {
		remove ( attr.name );
		attributes.Add ( attr );
	}
	public void remove ( string name ) {
		foreach ( DynamoAttribute mAttribute in attributes ) {
			if ( mAttribute.name == name ) {
				attributes.Remove ( mAttribute );
				// Leaving the loop right after Remove avoids the exception a List throws when it
				// changes during foreach. Only the first match is removed, which is enough while
				// names are unique.
				break;
			}
		}
	}
	/// <summary>
	/// Merges another item in. A name not present here is added as given; a name already present
	/// keeps its own type and takes the other item's value through setValue.
	/// </summary>
	public void update ( DynamoItem item ) {
		
		foreach ( DynamoAttribute attr2 in item.attributes ) {
			var attr1 = getAttribute(attr2.name);
			
			// getAttribute never returns null; a missing name comes back as a placeholder whose
			// name is empty.
			if ( attr1 == null || attr1.name == string.Empty ) {
				add ( attr2 );
			} else {
				attr1.setValue ( attr2.getValue () );
			}
		}
		
	}
	public DynamoAttribute getAttribute(string name) {
		foreach ( DynamoAttribute mAttribute in attributes ) {
			if ( mAttribute.name == name ) {
				return mAttribute;
			}
		}
		
		return new DynamoAttribute ( string.Empty );
	}
	public bool exist () {
		if ( attributes.Count > 0 ) {
			return true;
		}
		return false;
	}
	/// <summary>
	/// Builds a SET expression with one placeholder per valid attribute. For attributes devices and
	/// date_updated it yields "SET devices = :devices, date_updated = :date_updated" and a map
	/// keyed ":devices" and ":date_updated". With no attributes, both stay empty.
	/// </summary>
	public void generateUpdateExpression () {
		updateExpression = string.Empty;
		updateExpressionAttributeValues = new Dictionary<string, Amazon.DynamoDBv2.Model.AttributeValue>();
		
		if ( attributes.Count == 0) {
			return ;
		}
		
		updateExpression = "SET ";
		updateExpressionAttributeValues = new Dictionary<string, Amazon.DynamoDBv2.Model.AttributeValue>();
		foreach ( DynamoAttribute mAttribute in attributes ) {
			
			if ( ! mAttribute.isValid () ) {
				continue;
			}
			
			updateExpression += mAttribute.name+" = :"+mAttribute.name+", ";
			updateExpressionAttributeValues.Add(":"+mAttribute.name, mAttribute.attributeValue );
		}
		// Drops the trailing ", " left after the last clause.
		updateExpression = updateExpression.Remove(updateExpression.Length - 2);
	}
	
	/// <summary>
	/// Wraps each raw attribute of a response; each one's kind then comes from whether its SS list
	/// is set.
	/// </summary>
	public static DynamoItem parseAttributes ( Dictionary<string, Amazon.DynamoDBv2.Model.AttributeValue> items  ) {
		DynamoItem newItem = new DynamoItem ();
		foreach (KeyValuePair<string, Amazon.DynamoDBv2.Model.AttributeValue> kvp in items) 
		{
			newItem.add ( new DynamoAttribute ( kvp.Key, kvp.Value ) );
		}
		
		return newItem;
	}
	
	/// <summary>
	/// Plain map from name to value: string attributes give a string, set attributes give a
	/// List&lt;string&gt;.
	/// </summary>
	public Dictionary<string, object> toData () {
		Dictionary<string, object> data = new Dictionary<string, object>();
		foreach ( DynamoAttribute mAttr in attributes ) {
			data.Add ( mAttr.name, mAttr.getValue () );
		}
		
		return data;
	}
} 
/// <summary>
/// One item of tableName, addressed by the string key "id", with its other attributes cached in
/// data.
/// </summary>
public class DynamoObject
{
	
	public string tableName;
	public DynamoAttribute primaryAttribute; // id 
	
	protected DynamoItem data = new DynamoItem ();
	
	public DynamoObject()
	{
		primaryAttribute = new DynamoAttribute ("id");
	}
	
	/// <summary>
	/// Rejects an empty id with "DYNAMO_ERROR" before any request is made. Otherwise it sets the
	/// key and, on success, replaces data with the returned item and reports "none". Callers such
	/// as checkTable tell a missing item from a found one through data.exist().
	/// </summary>
	public void get (string id, Action<ErrorDynamo> callback)
	{
		if ( id == string.Empty) {
			if( callback != null) callback(new ErrorDynamo("DYNAMO_ERROR"));
			return;
		}
		
		primaryAttribute.setValue ( id );
		
		QuadaTix.Framework.MonoSingleton<DynamoManager>.Instance.Client.GetItemAsync ( tableName, primaryAttribute.getAttribute (),delegate(Amazon.Runtime.AmazonServiceResult<Amazon.DynamoDBv2.Model.GetItemRequest, Amazon.DynamoDBv2.Model.GetItemResponse> result) {
			if (result.Exception != null) {
				UnityEngine.Debug.Log ("Error dynamodb get : "+result.Exception.Message);
				if (callback != null) callback (new ErrorDynamo ("DYNAMO_ERROR"));
			} else{
				var newData = DynamoItem.parseAttributes(result.Response.Item);
				
				setData( newData );
				
				if( callback != null) callback(new ErrorDynamo("none"));
			}
		});
		
		
	}
	/// <summary>
	/// Writes updateData onto the item keyed by the current id and stamps "date_updated" in local
	/// time as yyyy-MM-dd HH:mm:ss. An object without an id skips the request but still reports
	/// "none". The passed item is changed by the stamp and by the expression build. On success, the
	/// full new item returned under ALL_NEW is merged into data.
	/// </summary>
	public void update (  DynamoItem updateData, Action<ErrorDynamo> callback)
	{
		if (! exist () ) {
			if( callback != null) callback(new ErrorDynamo("none"));
			return;
		}
		
		updateData.add ("date_updated", new Amazon.DynamoDBv2.Model.AttributeValue { S = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")});
		updateData.generateUpdateExpression ();
		var request = new Amazon.DynamoDBv2.Model.UpdateItemRequest
		{
			TableName = tableName,
			Key = primaryAttribute.getAttribute(),
			ReturnValues = Amazon.DynamoDBv2.ReturnValue.ALL_NEW,
			UpdateExpression =  updateData.updateExpression ,
			ExpressionAttributeValues = updateData.updateExpressionAttributeValues
		};

		UnityEngine.Debug.Log (request.ToString ());

		QuadaTix.Framework.MonoSingleton<DynamoManager>.Instance.Client.UpdateItemAsync(request, delegate(Amazon.Runtime.AmazonServiceResult<Amazon.DynamoDBv2.Model.UpdateItemRequest, Amazon.DynamoDBv2.Model.UpdateItemResponse> result) {
			
			if (result.Exception != null) {
				
				UnityEngine.Debug.Log ("Error dynamodb update : "+result.Exception.Message);
				if (callback != null) callback (new ErrorDynamo ("DYNAMO_ERROR"));
				
			} else {
				data.update ( DynamoItem.parseAttributes (result.Response.Attributes) );
				if (callback != null) callback (new ErrorDynamo ("none"));
			}
			
		});
	}
	
	/// <summary>
	/// Keeps the key out of data: the id stays only in primaryAttribute, which get has already set
	/// before the request.
	/// </summary>
	public void setData (DynamoItem _data)
	{
		data = _data;
		primaryAttribute.setValue ( getId () );
		data.remove ( primaryAttribute.name );
	}
	
	public string getId () {
		return primaryAttribute.getValueS ();
	}
	
	/// <summary>
	/// A missing attribute gives the S value of an empty placeholder instead of throwing.
	/// </summary>
	public string getData (string name) {
		var attr = data.getAttribute (name);
		return attr.getValueS ();
	}
	public virtual Dictionary<string, object> toData () {
		return data.toData ();
	}
	
	/// <summary>
	/// True once an id has been set, whether or not the item was read or exists in the table.
	/// </summary>
	public bool exist () {
		if ( primaryAttribute.getValueS () != string.Empty ) {
			return true;
		}
		return false;
	}
}
