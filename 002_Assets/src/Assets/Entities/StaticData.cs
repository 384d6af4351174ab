/*
 * Wraps the static game data proto and keeps its scene type paired with a SceneType object.
 * LoadFromAsset replaces the proto with one deserialized from a text asset, then sets the Toolbox
 * scene controller from the loaded scene type.
 */
using Assets.Common;

using System.IO;

using UnityEngine;

namespace Assets.Entities
{
	public class StaticData
	{
		private StaticData_Proto _staticDataProto;
		private SceneType _sceneType;

		public StaticData()
		{
			_staticDataProto = new StaticData_Proto();
			this.SceneType = new SceneType();
		}

		public StaticData(StaticData_Proto staticDataProto)
		{
			_staticDataProto = staticDataProto;
			_sceneType = new SceneType(_staticDataProto.SceneType);
		}

		public SceneType SceneType
		{
			get { return _sceneType; }
			// Writes the value's proto form back into the wrapped proto as well as the field, so
			// the two stay consistent. The parameterless constructor goes through this setter for
			// that reason.
			set { _staticDataProto.SceneType = value.ToProto(); _sceneType = value; }
		}

		public void LoadFromAsset(TextAsset staticData)
		{
			byte[] data = staticData.text.StringToBytes();
			Stream stream = new MemoryStream(data);
			var serializer = new GameObjectSerializer();
			_staticDataProto = (StaticData_Proto)serializer.Deserialize(stream, null, typeof(StaticData_Proto));

			_sceneType = new SceneType(_staticDataProto.SceneType);

			if (_staticDataProto != null)
			{
				MonoSingleton<Toolbox>.Instance.SceneController = SceneType.GetItem()
									   .GetController();
			}
			else
			{
				throw new System.Exception("Failed to load StaticData from asset!");
			}
		}
	}
}
