<html>
<body>
<h2>New message from the contact form of @@ServerName@@</h2>
<p>Company: @@CompanyName@@</p>
<p>Name: @@Name@@</p>
<p>E-mail: @@Email@@</p>
<p>Mobile: @@Mobile@@</p>
<p>Message:<br />@@Comment@@</p>
<p>Sent on @@Date@@</p>
</body>
</html>
