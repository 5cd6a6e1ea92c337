using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using Xunit;

public class NetworkTests
{

	static void SendVipInfo(int urId)
	{
		onApplicationLaunched.networkEngine.httpEngine.sendHttpRequest(RequestFactory.instanceHttpRequest(RequestType.GET_VIP_INFO, new ShopMenuParam(urId)));
	}

	public NetworkTests()
	{
		Harness.Reset();
		if (onApplicationLaunched.networkEngine == null)
			onApplicationLaunched.networkEngine = new NetworkEngine();
	}

	[Fact]
	public void AnswerReachesHandlerOnMainThreadAsItsClass()
	{
		List<Response> got = new List<Response>();
		int mainThread = Thread.CurrentThread.ManagedThreadId, handlerThread = -1;
		TALVENONetController.RespondEnd handler = r => { got.Add(r); handlerThread = Thread.CurrentThread.ManagedThreadId; };
		TALVENONetController.netCtrlInstance.RegisterRespondMethod(handler);
		SendVipInfo(4711);

		Harness.Until(() => got.Count > 0);
		CommonResponse answer = Assert.IsType<CommonResponse>(got[0]);
		Assert.Equal(1, answer.status);
		Assert.Equal(RequestType.GET_VIP_INFO, answer.request.requestType);
		Assert.Equal(mainThread, handlerThread);
		lock (ServerFixture.Server.Received)
			Assert.Contains("GET_VIP_INFO {\"ur_id\":4711}", ServerFixture.Server.Received);
		TALVENONetController.netCtrlInstance.DeleteRespondEventMethod(handler);
	}

	[Fact]
	public void ServerDownGivesExceptionResponseThatRetrySendsAgain()
	{
		List<Response> got = new List<Response>();
		TALVENONetController.RespondEnd handler = r => got.Add(r);
		TALVENONetController.netCtrlInstance.RegisterRespondMethod(handler);
		ServerFixture.Server.Stop();
		try
		{
			SendVipInfo(1);
			Harness.Until(() => got.Count > 0);
		}
		finally
		{
			ServerFixture.Server.Start(ServerFixture.Port);
		}
		ExceptionResponse failed = Assert.IsType<ExceptionResponse>(got[0]);
		Assert.False(string.IsNullOrEmpty(failed.exception));
		Assert.Equal(RequestType.GET_VIP_INFO, failed.retryRequest.requestType);

		TALVENONetController.netCtrlInstance.RetryWithRequest(failed.retryRequest);
		Harness.Until(() => got.Count > 1);
		Assert.IsType<CommonResponse>(got[1]);
		TALVENONetController.netCtrlInstance.DeleteRespondEventMethod(handler);
	}

	[Fact]
	public void HandlersMayUnregisterDuringDispatchAndCountPerRegistration()
	{
		TALVENONetController net = TALVENONetController.netCtrlInstance;
		int a = 0, b = 0, c = 0;
		TALVENONetController.RespondEnd hb = r => b++;
		TALVENONetController.RespondEnd hc = r => c++;
		TALVENONetController.RespondEnd ha = null;
		ha = r => { a++; net.DeleteRespondEventMethod(ha); net.DeleteRespondEventMethod(hb); };
		net.RegisterRespondMethod(ha);
		net.RegisterRespondMethod(hb);
		net.RegisterRespondMethod(hc);
		net.RegisterRespondMethod(hc);

		SendVipInfo(1);
		Harness.Until(() => a + b + c >= 4);
		Assert.Equal(new[] { 1, 1, 2 }, new[] { a, b, c });

		net.DeleteRespondEventMethod(hc);
		SendVipInfo(1);
		Harness.Until(() => c >= 3);
		EngineLoop.RunFrames(2);
		Assert.Equal(new[] { 1, 1, 3 }, new[] { a, b, c });
		net.DeleteRespondEventMethod(hc);
	}
}
