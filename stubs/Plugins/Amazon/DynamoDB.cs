// Stand-in for the AWS SDK for Unity's DynamoDB client (Amazon.DynamoDBv2): an in-memory store shared by all clients,
// with GetItem and UpdateItem ("SET a = :a, b = :b"); callbacks run at once.
using System;
using System.Collections.Generic;
using System.Linq;
using Amazon.DynamoDBv2.Model;
using Amazon.Runtime;

namespace Amazon.DynamoDBv2
{
	public sealed class ReturnValue
	{
		public static readonly ReturnValue ALL_NEW = new ReturnValue();
	}

	public class AmazonDynamoDBClient
	{
		/// <summary>Table name → key text → item.</summary>
		static readonly Dictionary<string, Dictionary<string, Dictionary<string, AttributeValue>>> tables = new Dictionary<string, Dictionary<string, Dictionary<string, AttributeValue>>>();

		/// <summary>
		/// The credentials and region are ignored here, unlike the SDK client, which signs each
		/// request with them and sends it to that region's endpoint.
		/// </summary>
		public AmazonDynamoDBClient(AWSCredentials credentials, RegionEndpoint region) { }

		/// <summary>A missing item gives an empty Item.</summary>
		public void GetItemAsync(string tableName, Dictionary<string, AttributeValue> key, AmazonServiceCallback<GetItemRequest, GetItemResponse> callback)
		{
			Dictionary<string, AttributeValue> item;
			lock (tables) item = Copy(Table(tableName).GetValueOrDefault(KeyText(key)) ?? new Dictionary<string, AttributeValue>());
			callback(new AmazonServiceResult<GetItemRequest, GetItemResponse>(new GetItemResponse { Item = item }, null));
		}

		/// <summary>Creates the item if missing, applies the SET expression, and returns the new item for ALL_NEW.</summary>
		public void UpdateItemAsync(UpdateItemRequest request, AmazonServiceCallback<UpdateItemRequest, UpdateItemResponse> callback)
		{
			UpdateItemResponse response = null;
			Exception error = null;
			lock (tables)
			{
				try
				{
					string keyText = KeyText(request.Key);
					Dictionary<string, Dictionary<string, AttributeValue>> table = Table(request.TableName);
					Dictionary<string, AttributeValue> item = Copy(table.GetValueOrDefault(keyText) ?? request.Key);
					string expression = request.UpdateExpression.Trim();
					// Only SET with plain attribute names is understood, unlike DynamoDB, which
					// also takes REMOVE, ADD, DELETE and #name placeholders and rejects a bad
					// expression with a ValidationException rather than an ArgumentException.
					if (!expression.StartsWith("SET ", StringComparison.OrdinalIgnoreCase)) throw new ArgumentException("Invalid UpdateExpression: " + expression);
					foreach (string action in expression.Substring(4).Split(','))
					{
						string[] sides = action.Split('=');
						if (sides.Length != 2 || !request.ExpressionAttributeValues.TryGetValue(sides[1].Trim(), out AttributeValue value)) throw new ArgumentException("Invalid UpdateExpression: " + action);
						item[sides[0].Trim()] = Copy(value);
					}
					table[keyText] = item;
					response = new UpdateItemResponse { Attributes = request.ReturnValues == ReturnValue.ALL_NEW ? Copy(item) : new Dictionary<string, AttributeValue>() };
				}
				catch (ArgumentException e) { error = e; }
			}
			callback(new AmazonServiceResult<UpdateItemRequest, UpdateItemResponse>(response, error));
		}

		static Dictionary<string, Dictionary<string, AttributeValue>> Table(string name)
		{
			if (!tables.TryGetValue(name, out var table)) tables[name] = table = new Dictionary<string, Dictionary<string, AttributeValue>>();
			return table;
		}

		static string KeyText(Dictionary<string, AttributeValue> key)
		{
			return string.Join("|", key.OrderBy(k => k.Key, StringComparer.Ordinal).Select(k => k.Key + "=" + k.Value.S));
		}

		static Dictionary<string, AttributeValue> Copy(Dictionary<string, AttributeValue> item)
		{
			return item.ToDictionary(a => a.Key, a => Copy(a.Value));
		}

		static AttributeValue Copy(AttributeValue value)
		{
			return new AttributeValue { S = value.S, SS = value.SS == null ? null : new List<string>(value.SS) };
		}
	}
}

namespace Amazon.DynamoDBv2.Model
{
	public class AttributeValue
	{
		public AttributeValue() { }

		public AttributeValue(string s)
		{
			S = s;
		}

		public string S { get; set; }
		public List<string> SS { get; set; } = new List<string>();
	}

	public class GetItemRequest { }

	public class GetItemResponse
	{
		public Dictionary<string, AttributeValue> Item { get; set; }
	}

	public class UpdateItemRequest
	{
		public string TableName { get; set; }
		public Dictionary<string, AttributeValue> Key { get; set; }
		public string UpdateExpression { get; set; }
		public ReturnValue ReturnValues { get; set; }
		public Dictionary<string, AttributeValue> ExpressionAttributeValues { get; set; }
	}

	public class UpdateItemResponse
	{
		public Dictionary<string, AttributeValue> Attributes { get; set; }
	}
}
